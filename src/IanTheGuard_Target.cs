/*
 * Moves each spawned target toward the camera and removes it when it is hit, off screen or has
 * arrived, while the scene template named exactly after the game's Target stays in place. A bullet
 * collision reports the target's name to the camera's SetHit, then plays the hit effects and
 * destroys the target half a second later.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Ian_the_guard_ target.
/// </summary>
public class IanTheGuard_Target : IanTheGuard_Common
{
	/// <summary>
	/// Set once hit; stops the target turning to face the camera and tips it toward a 90-degree
	/// pitch.
	/// </summary>
	private bool IsHit;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		SetStart ();
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		SetGameObjects ();

		if (!gameObject.name.Equals (GameName + " Target"))
		{
			// A copy is removed as soon as its letter text is not rendered by any camera.
			if (!transform.Find ("New Text").renderer.isVisible)
			{
				Destroy(gameObject);
			}
			
			if (IsHit)
			{
				// Tips at up to 100 degrees per second.
				float speed 			= 100f * Time.deltaTime;
				
				Quaternion tempRot 		= transform.rotation;
				tempRot.eulerAngles 	= new Vector3 (90f, tempRot.eulerAngles.y, tempRot.eulerAngles.z);
				transform.rotation 		= Quaternion.RotateTowards (transform.rotation, tempRot, speed);
			}
		}
		
		// Moves 8 units per second toward the camera, about 0.13 per frame at 60 frames per
		// second; reaching the camera's exact position triggers the destroy below.
		float step 		= 8f * Time.deltaTime;
		Vector3 tempPos = transform.position;
		if (MainCamera != null)
		{
			if (!gameObject.name.Equals (GameName + " Target"))
			{
				transform.position 	= Vector3.MoveTowards(tempPos, MainCamera.transform.position, step);
				
				if (!IsHit)
				{
					transform.LookAt (MainCamera.transform.position);
				}
			}
			
		//Failsafe destroy
			if (transform.position.Equals (MainCamera.transform.position))
			{
				Destroy (gameObject);
			}
		}
	}
	/// <summary>
	/// Sets the game objects.
	/// </summary>
	protected override void SetGameObjects ()
	{
		base.SetGameObjects ();
		
		if (MainCamera == null)
		{
			MainCamera 		= GameObject.Find (GameName + " Camera");
		}
	}
	void OnCollisionEnter (Collision other)
	{
		if (other.collider.gameObject.name.Equals (GameName + " Bullet(Clone)"))
		{
			// The camera records the direction before this target is destroyed.
			MainCamera.GetComponent <IanTheGuard_Camera> ().SetHit (gameObject.name);
			StartCoroutine (SetHit ());
		}
	}
	/// <summary>
	/// Sets the hit.
	/// </summary>
	/// <returns>The hit.</returns>
	public IEnumerator SetHit ()
	{
		IsHit 					= true;
		transform.Find ("Small explosion").GetComponent<ParticleEmitter>( ).emit 	= true;
		transform.Find ("Water Fountain").GetComponent<ParticleEmitter>( ).emit 	= true;
		
		yield return new WaitForSeconds (0.5f);
		Destroy(gameObject);

		yield return null;
	}
	
	/// <summary>
	/// Sets my reset.
	/// </summary>
	public override void SetReset ()
	{
		base.SetReset ();
		
		IsHit = false;
	}
}
