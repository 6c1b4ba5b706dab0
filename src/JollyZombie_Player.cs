/*
 * Reacts to what the player touches by comparing the other object's name with GameName-prefixed
 * names. The obstacle tips the player and nudges it forward, the opponent ends the round, and the
 * goal adds a point and ends it; both outcomes go through the static state in JollyZombie_Camera,
 * which its Update and OnGUI read. Reset blackens the materials of fourteen named bone objects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class JollyZombie_Player : JollyZombie_Common
{
	private void Start()
	{
		SetStart();
	}
	
	private void Update()
	{
		SetGameObjects();
	}
	
	//Collision
	private void OnCollisionEnter(Collision collision)
	{
		// Sends physical collisions through the same name checks as triggers, so the obstacle,
		// opponent and goal work whether or not their colliders are triggers.
		OnTriggerEnter(collision.collider);
	}
	
	//Trigger
	private void OnTriggerEnter(Collider other)
	{
		//Jump over obstacle
		if(other.gameObject.name.Equals(GameName + " Obstacle"))
		{
			// Tipping to -90 on x halts forward movement in the camera's Update, which needs zero
			// Euler angles, until its 10-degree-per-frame realignment stands the player up; the
			// position also moves 0.1685 units forward on z.
			transform.eulerAngles = Vector3.right * -90.0f;
			Vector3 MyPosition = transform.position;
			MyPosition += new Vector3(0, 0, 0.1685f);
			transform.position = MyPosition;
		}
		
		//Caught by zombie
		if(other.gameObject.name.Equals(GameName + " Opponent"))
		{
			JollyZombie_Camera.GameState = JollyZombie_Camera.GAMESTATE_STATEENDED;
		}
		
		//Reach goal
		if(other.gameObject.name.Equals(GameName + " Goal"))
		{
			// One point is enough for OnGUI to show Won.
			JollyZombie_Camera.MyScore++;
			JollyZombie_Camera.GameState = JollyZombie_Camera.GAMESTATE_STATEENDED;
		}
	}
	
	/// <summary>
	/// Sets PlayerStops on the main camera's JollyZombie_Camera for 0.75 seconds, then clears it;
	/// MainCamera must already be resolved by SetGameObjects.
	/// </summary>
	private IEnumerator SetDelayStart()
	{
		MainCamera.GetComponent<JollyZombie_Camera>().PlayerStops = true;
		yield return new WaitForSeconds (0.75f);
		MainCamera.GetComponent<JollyZombie_Camera>().PlayerStops = false;
		yield return null;
	}
	
	public override void SetReset()
	{
		base.SetReset();
		
		//Reset Bone Color
        Color MyColor = Color.black;
		GameObject MyTemp = null;
		
		// Each bone is found as this object's name, a space and the bone name; all fourteen must
		// exist with a renderer, since a failed Find returns null.
		MyTemp = GameObject.Find(gameObject.name + " " + "Neck");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Spine");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Shoulder Left");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Shoulder Right");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Elbow Left");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Elbow Right");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Wrist Left");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Wrist Right");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Hip Left");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Hip Right");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Knee Left");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Knee Right");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Ankle Left");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		MyTemp = GameObject.Find(gameObject.name + " " + "Ankle Right");
		MyTemp.renderer.material.SetColor("_Color", MyColor);
		
	}
}
