using UnityEngine;

/// <summary>
/// Ian_the_guard_ common.
/// </summary>
public class IanTheGuard_Common : EvreTra_Common 
{
	protected GameObject MainCamera;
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
	/// <summary>
	/// Sets my reset.
	/// </summary>
	public override void SetReset ()
	{
		base.SetReset ();

		// GameName is set after the base reset, so every name-based lookup depends on this reset
		// having run.
		GameName 		= "" + GAMEITEM_IANTHEGUARD;
		FlagStarted 	= true;
	}

	/// <summary>
	/// Sets the start.
	/// </summary>
	protected override void SetStart ()
	{
		base.SetStart ();
		// The display is locked to landscape before the game starts.
		Screen.orientation 		= ScreenOrientation.LandscapeLeft;
	}
}
