/*
 * Drives the target template and its clones, but only clones act. A clone that falls more than one
 * unit below the platform ends the round. A clone that touches a plant clone sets off the plant's
 * particle emitters, is knocked away, and after one second destroys the plant and itself and ends
 * the round.
 */
using UnityEngine;
using System;
using System.Collections;

public class MinePlanting_Target : MinePlanting_Common
{
	private GameObject MyPlatform;

	private void Start()
	{
		
		SetStart();
	}
	
	private void Update ()
	{
		SetGameObjects();

		// The uncloned template stays in the scene to be copied, so it must not end the round.
		if (gameObject.name.EndsWith("(Clone)")){

			//check fall
			if (transform.position.y < MyPlatform.transform.position.y - 1){
				MinePlanting_Camera.GameState = MinePlanting_Camera.GAMESTATE_STATEENDED;

				Destroy(gameObject);
			}
		}
	}

	protected override void SetGameObjects()
	{
		//base first
		base.SetGameObjects();

		if (MyPlatform == null){
			MyPlatform = GameObject.Find(GameName + " Platform");
		}

	}

	private void OnCollisionEnter(Collision collision)
	{
		// Collisions are sent to the trigger handler, so solid contacts and trigger contacts both
		// count.
		OnTriggerEnter(collision.collider);
	}

	private void OnTriggerEnter(Collider other)
	{
		//check object
		if (other.gameObject.name.Equals(GameName + " Plant(Clone)")){

			//particles emit
			StartCoroutine(SetHitStart(other.gameObject));

		}
	}

	private IEnumerator SetHitStart(GameObject go)
	{
		go.transform.Find("Small explosion").gameObject.GetComponent<ParticleEmitter>().emit = true;
		go.transform.Find("Water Fountain").gameObject.GetComponent<ParticleEmitter>().emit = true;

		//push away
		Vector3 v3 =  new Vector3(MainCamera.transform.position.x, gameObject.transform.up.y, MainCamera.transform.position.z) * 5f;
		gameObject.rigidbody.AddForce(v3, ForceMode.Impulse);
		gameObject.rigidbody.angularVelocity = Vector3.one * UnityEngine.Random.Range(-5f, 5f);

		yield return new WaitForSeconds(1.0f);
		Destroy(go);

		MinePlanting_Camera.GameState = MinePlanting_Camera.GAMESTATE_STATEENDED;

		Destroy(gameObject);
		
		yield return null;
	}

}
