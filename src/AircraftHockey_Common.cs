using UnityEngine;

/// <summary>
/// Shared base for hockey scene objects: fixes GameName and finds the hockey camera by name.
/// </summary>
public class AircraftHockey_Common : EvreTra_Common 
{
	protected GameObject MainCamera;
	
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
	
	protected override void SetGameObjects()
	{
		base.SetGameObjects();
		
		if(MainCamera==null)
		{
			// Found by name and kept; the search repeats only while nothing is found.
			MainCamera = GameObject.Find(GameName+" Camera");
		}
	}
	
	public override void SetReset()
	{
		base.SetReset();
		
		GameName = string.Empty + GAMEITEM_AIRCRAFTHOCKEY;
		
		// Set after GameName, so a started object always has a game name.
		FlagStarted = true;
	}
	
	// Game Reset
	protected override void SetStart()
	{
		base.SetStart();
		
		// Reset Orientation Change
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
}
