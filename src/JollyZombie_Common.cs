/*
 * Shared base for this game's scripts: on start it forces landscape-left orientation, each frame
 * it looks up "<GameName> Camera" once, and on reset it sets GameName before marking the script
 * started.
 */
using UnityEngine;

public class JollyZombie_Common : EvreTra_Common
{
	//Game Specific
	
	protected GameObject MainCamera;
	
	private void Start()
	{
		SetStart();
	}
	
	private void Update()
	{
		SetGameObjects();
	}
	
	protected override void SetGameObjects()
	{
		base.SetGameObjects();
		
		if(MainCamera == null)
		{
			MainCamera = GameObject.Find(GameName + " Camera");
		}
	}
	
	public override void SetReset()
	{
		base.SetReset();
		GameName = string.Empty + GAMEITEM_JOLLYZOMBIE;
		
		FlagStarted = true;
	}
	
	protected override void SetStart()
	{
		base.SetStart();
		
		//Set Default Orientation
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
}
