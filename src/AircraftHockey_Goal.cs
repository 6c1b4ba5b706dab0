/*
 * Scores a goal when any object whose name starts with the game's Target name, clones included,
 * enters this trigger. The left goal adds to the computer's static score and the right goal to the
 * human's.
 */
using UnityEngine;

public class AircraftHockey_Goal : AircraftHockey_Common 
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
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name.StartsWith(GameName+" Target"))
		{
			if(gameObject.name.StartsWith(GameName+" Goal Left"))
			{
				// Stop Timer
				AircraftHockey_Camera GameCamera = MainCamera.GetComponent<AircraftHockey_Camera>();
				GameCamera.MyTimer = GameCamera.MyTimer;

				AircraftHockey_Camera.ScoreComputer += 1;
			}
			if(gameObject.name.StartsWith(GameName+" Goal Right"))
			{
				// Stop Timer
				AircraftHockey_Camera GameCamera = MainCamera.GetComponent<AircraftHockey_Camera>();
				GameCamera.MyTimer = GameCamera.MyTimer;

				AircraftHockey_Camera.MyScore += 1;
			}
		}
	}
}
