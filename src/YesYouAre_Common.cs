/*
 * Shared base for this game's scripts: reset sets GameName to the game's item constant, and
 * SetGameObjects looks up the "<GameName> Camera" object on each call while it is still missing.
 */
using UnityEngine;

public class YesYouAre_Common : EvreTra_Common 
{
	protected GameObject MainCamera;

	// Use this for initialization
	private void Start()
	{
		SetStart();
	}
	
	// Update is called once per frame
	private void Update()
	{
		SetGameObjects();
	}
	
	protected override void SetGameObjects ()
	{
		base.SetGameObjects ();
		if (MainCamera == null) 
		{
			MainCamera = GameObject.Find (GameName + " Camera");
		}
	}
	
	public override void SetReset()
	{
		base.SetReset();
		GameName = string.Empty + GAMEITEM_YESYOUARE;
		FlagStarted = true;
	}
	
	protected override void SetStart ()
	{
		base.SetStart ();
		Screen.orientation = ScreenOrientation.Landscape;
	}
}
