/*
 * Holds the setup shared by the game's scripts: it sets GameName on reset, finds the scene camera
 * by that name each frame and forces landscape-left orientation on start.
 */
using UnityEngine;

public class MinePlanting_Common : EvreTra_Common
{
	protected GameObject MainCamera;

	private void Start()
	{
		
		SetStart();
	}
	
	private void Update ()
	{
		SetGameObjects();
	}

	protected override void SetGameObjects()
	{
		base.SetGameObjects();
		
		if (MainCamera == null){
			MainCamera = GameObject.Find(GameName + " Camera");
		}
		
	}

	public override void SetReset()
	{		
		base.SetReset();

		GameName = string.Empty + GAMEITEM_MINEPLANTING;
		//game
		FlagStarted = true;
	}

	protected override void SetStart()
	{		
		base.SetStart();
		
		//screen orientation
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

}
