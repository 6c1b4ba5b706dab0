using UnityEngine;
using SimpleJSON;

/// <summary>
/// Shared base for the ice-skating scripts: sets the game name on reset and finds the player
/// camera.
/// </summary>
public class IceSkatingTuxedo_Common : EvreTra_Common {
	//Variables
	protected GameObject MainCamera;


	// Use this for initialization
	void Start () {
		SetStart();
	}	
	// Update is called once per frame
	void Update () {
		SetGameObjects();
	}
	protected override void SetGameObjects()
	{
		base.SetGameObjects();
		if(MainCamera==null)
		{
			MainCamera=GameObject.Find(GameName+" Camera Player");//Refer to Child Prefab: "MainCamera" in Game Prefab
		}
	}
	public override void SetReset()
	{
		base.SetReset();
		GameName=string.Empty+GAMEITEM_ICESKATINGTUXEDO;
		FlagStarted=true;
	}
	protected override void SetStart()
	{
		base.SetStart();
		// Locks the screen to portrait, which the gyro aiming depends on.
		Screen.orientation=ScreenOrientation.Portrait;
	}
}
