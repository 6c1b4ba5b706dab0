/*
 * Keeps the puck moving and in play. It relaunches the puck leftward whenever it is fully at rest,
 * and puts it back at local (0, 0, 1) when its local depth leaves 0.5 to 2 or it leaves view.
 * While it touches mallets or bars, it is pushed away from them.
 */
using UnityEngine;
using System.Collections;

public class AircraftHockey_Target : AircraftHockey_Common 
{
	// Use this for initialization
	void Start () 
	{
		SetStart();
	}
	
	// Update is called once per frame
	void Update () 
	{
		SetGameObjects();
		
		// Force Movement - start-up
		if(rigidbody.velocity.Equals(Vector3.zero))
		{
			rigidbody.isKinematic = false;
			rigidbody.useGravity = true;
			rigidbody.velocity = new Vector3 (-1f,0,0);
		}
		
		// Movement re-insure
		if(Mathf.Abs(transform.localPosition.z) > 2.0f || Mathf.Abs(transform.localPosition.z) < 0.5f || renderer.isVisible == false)
		{
			transform.localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.one.z);
		}
	}
	
	void OnCollisionStay(Collision other)
	{
		// Re-route Collide movement
		System.Collections.ArrayList CollideObjects = new System.Collections.ArrayList();
		CollideObjects.Add(GameName+" Player ");
		CollideObjects.Add(GameName+" Bar ");

		foreach(string Prefix in CollideObjects)
		{
			if(other.collider.gameObject.name.StartsWith(Prefix))
			{
				// Generic Bounce off
				rigidbody.AddForce(1.0f * other.contacts[0].normal * 2, ForceMode.Impulse);
				
				// Double-bounce off Players
				if(other.collider.gameObject.name.StartsWith(GameName+" Player "))
				{
					// Mallets get a second impulse, 4 in total against 2 for bars, applied every
					// physics step the contact lasts.
					rigidbody.AddForce(1.0f * other.contacts[0].normal * 2, ForceMode.Impulse);
				}
			}
		}
	}
}
