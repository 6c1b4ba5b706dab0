/*
 * Runs a four-direction shooting round from the camera object: it sets up the round, draws the
 * on-screen buttons and status, turns the camera from keys, mouse or touch, and spawns a letter
 * target at each gate. Update places the gates, buttons and player every frame and spawns targets.
 * OnGUI moves GameState from ready to playing, which starts the SetTouchesStart input loop that
 * feeds SetTapHold. Targets report bullet hits back through SetHit, which fills MyCollection; once
 * IsCompleted holds, SetLevelNext loads the next scene after a delay. SetReset returns everything
 * to the ready state and stops running coroutines.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ian_the_guard_ camera.
/// </summary>
public class IanTheGuard_Camera : IanTheGuard_Common 
{
	/// <summary>
	/// GameState values compared below; SetReset sets ready and the PLAY button sets playing.
	/// </summary>
	public static string GAMESTATE_STATEREADY 	= "ready";
	public static string GAMESTATE_STATEPLAYING	= "playing";
	public static string GAMESTATE_STATEENDED 	= "ended";
	/// <summary>
	/// Static, so every instance shares it and it persists across scene loads; while it is null,
	/// Update stops early and OnGUI only draws buttons.
	/// </summary>
	public static string GameState 	{ get; set; }
	protected GameObject GameMessage { get; set; }
	protected GameObject MyPlayer 	 { get; set; }
	public static int MyScore 		 { get; set; }
	private GameObject PlayerClone 	 { get; set; }
	protected bool FlagMouse		 { get; set; }
	private GameObject Gates		 { get; set; }
	/// <summary>
	/// Holds one entry per direction, each an object with a key field and a value field; the value
	/// stays blank until that direction's target is hit, then holds its uppercase initial.
	/// </summary>
	public JSONClass MyCollection 	 { get; set; }
	public const string COLLECTION_NORTH	= "north";
	public const string COLLECTION_SOUTH	= "south";
	public const string COLLECTION_WEST		= "west";
	public const string COLLECTION_EAST		= "east";
	protected string GameInstruction;
	/// <summary>
	/// Live spawned target for each direction; a slot that reads null, including after its target
	/// is destroyed, lets Update keep the next spawned copy.
	/// </summary>
	private GameObject TargetNorth;
	private GameObject TargetSouth;
	private GameObject TargetWest;
	private GameObject TargetEast;
	/// <summary>
	/// Scene template copied for every spawned target.
	/// </summary>
	private GameObject MyTarget;
	/// <summary>
	/// Keeps SetLevelNext from starting more than once per round.
	/// </summary>
	private bool FlagLevelNext;
	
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
		
		if (GameState == null)
		{
			return ;
		}
		
		// Gates are shrunk to zero and reset each frame, then shown at the camera's position with
		// a 20-degree yaw only while playing.
		if (Gates != null)
		{
			Gates.transform.localScale 	= Vector3.zero;
			Gates.transform.rotation 		= Quaternion.identity;
			if (GameState.Equals (GAMESTATE_STATEPLAYING))
			{
				Gates.transform.localScale 	= Vector3.one;
				Gates.transform.position 	= transform.position;
				Gates.transform.eulerAngles = new Vector3 (0f, 20f, 0f);
			}
		}
		
		Vector3 MyPosition 				= transform.localPosition;
		// The left and right buttons are kept one unit either side of the camera's local position;
		// a missing child makes these lines throw.
		gameObject.transform.Find (GameName + " Button Left" ).gameObject.transform.localPosition 	= new Vector3 (MyPosition.x - 1f, MyPosition.y, MyPosition.z);
		gameObject.transform.Find (GameName + " Button Right").gameObject.transform.localPosition 	= new Vector3 (MyPosition.x + 1f, MyPosition.y, MyPosition.z);

		if (GameState.Equals (GAMESTATE_STATEPLAYING))
		{
		}
		
		if (MyPlayer != null)
		{
			// Only the yaw is copied, so the scene player faces the same way as the camera and
			// keeps its own pitch and roll.
			MyPlayer.transform.eulerAngles 		= new Vector3 (MyPlayer.transform.eulerAngles.x, transform.eulerAngles.y, MyPlayer.transform.eulerAngles.z);
		}
		
		if (PlayerClone != null)
		{
			Animator animator 	= PlayerClone.GetComponent <Animator> ();
			// The clone's navigator follows the scene player's rotation, which the code above keeps
			// matched to this camera's yaw.
			PlayerClone.transform.Find (GameName + " Navigator").rotation 	= MyPlayer.transform.rotation;

			float IdleTime 	= 0.5f;
			string[] AnimationList 	
			= new string[]
			{ GameName + " Turn Left"
			, GameName + " Turn Right"
			};
			bool FlagTurning 	= false;
			// A turn clip counts as still turning until it has played past its end with no
			// transition pending; otherwise the clone is cross-faded back to Idle over 0.5
			// seconds.
			foreach (string Name in AnimationList)
			{
				if (animator.GetCurrentAnimatorStateInfo (0).IsName (Name))
				{
					if (animator.GetCurrentAnimatorStateInfo (0).normalizedTime > 1.00f && !animator.IsInTransition (0))
					{
						continue ;
					}
					FlagTurning = true;
					break ;
				}
			}
			if (!FlagTurning)
			{
				PlayerClone.GetComponent <Animator> ().CrossFade (GameName + " Idle", IdleTime);
			}
		}

		if (Gates != null)
		{
			GameObject Target;
			Transform GateTransform;
			string[] Keys 	= new string[] { COLLECTION_NORTH, COLLECTION_SOUTH, COLLECTION_WEST, COLLECTION_EAST };
			
			bool FlagKept 	= false;
			// While playing, each frame spawns one copy per direction at the matching gate child,
			// labeled with that direction's initial, e.g. "W" for west. A copy is kept only if its
			// direction's slot is empty and is destroyed otherwise, so at most one kept target per
			// direction exists at a time.
			foreach (string Key in Keys)
			{
				if (!GameState.Equals (GAMESTATE_STATEPLAYING))
				{
					continue ;
				}
				
				Target	= Instantiate(MyTarget) as GameObject;
				// The name ends in the capitalized direction, which SetHit later matches to find
				// the direction.
				Target.name 	= GameName + " Target " + FirstCharToUpper (Key);
				GateTransform	
					= Gates.transform.Find (GameName + " " + FirstCharToUpper (Key));
				Target.transform.position 	= GateTransform.position;
				Target.transform.rotation 	= GateTransform.rotation;
				Target.transform.Find ("New Text").GetComponent <TextMesh> ().text
					= "" + Key.ToUpper ()[0];
				
				FlagKept 	= false;
				if (Key.Equals (COLLECTION_NORTH) && TargetNorth == null)
				{
					TargetNorth 	= Target;
					FlagKept 		= true;
				}
				if (Key.Equals (COLLECTION_SOUTH) && TargetSouth == null)
				{
					TargetSouth 	= Target;
					FlagKept 		= true;
				}
				if (Key.Equals (COLLECTION_WEST) && TargetWest == null)
				{
					TargetWest 	= Target;
					FlagKept 		= true;
				}
				if (Key.Equals (COLLECTION_EAST) && TargetEast == null)
				{
					TargetEast 	= Target;
					FlagKept 		= true;
				}
				
				if (!FlagKept.Equals (true))
				{
					Destroy (Target);
				}
			}
		}
	}
	/// <summary>
	/// Sets my reset.
	/// </summary>
	public override void SetReset ()
	{
		base.SetReset ();
		// The camera is placed by display size before the state returns to ready.
		transform.position 	= GetCameraByDisplaySize (camera);

		GameState			= GAMESTATE_STATEREADY;
		MyScore 			= 0;
		GameInstruction 	
			= "" + GameName.ToUpper ()
			+ "\r\n\r\nRequirements: " + GetGameRequirements ()
			+ "\r\n\r\nTap PLAY to start."
			+ "\r\nDrag tap on Player to move."
			+ "\r\nHold tap on Player to shoot."
			+ "\r\nComplete collection to advance."
			;

		// When a mouse is present, SetTouchesStart reads the mouse and ignores touches.
		FlagMouse					= false;
		if (Input.mousePresent)
		{
			FlagMouse					= true;
		}
		
		// Clones and spawned targets from a previous round are removed by name prefix.
		DestroyByPrefix (GameName + " Player(Clone)");
		DestroyByPrefix (GameName + " Target ");
		
		MyCollection 			= JSON.Parse ("{}") as JSONClass;
		MyCollection[COLLECTION_NORTH]	= new JSONClass ();
		MyCollection[COLLECTION_SOUTH]	= new JSONClass ();
		MyCollection[COLLECTION_WEST]	= new JSONClass ();
		MyCollection[COLLECTION_EAST]	= new JSONClass ();
		// Each direction entry gets its own name as key and a blank value, so GetCollectionStatus
		// shows " _ _ _ _" and IsCompleted returns false.
		foreach (KeyValuePair<string, JSONNode> item in MyCollection)
		{
			string Key 			= item.Key;
			MyCollection["" + Key]["" + PROPERTY_FIELDKEY]		= "" + Key;
			MyCollection["" + Key]["" + PROPERTY_FIELDVALUE]	= "";
		}
		// Stopping coroutines ends the input loop and any pending scene load before FlagLevelNext
		// is cleared.
		StopAllCoroutines ();
		FlagLevelNext			= false;
	}
	/// <summary>
	/// Sets the game objects.
	/// </summary>
	protected override void SetGameObjects ()
	{
		base.SetGameObjects ();
		
		if (GameMessage == null)
		{
			GameMessage 		= GameObject.Find (GameName + " Game Message");
		}
		if (MyPlayer == null)
		{
			MyPlayer 	= GameObject.Find (GameName + " Player");
		}
		if (Gates == null)
		{
			Gates 	= GameObject.Find (GameName + " Gates");
		}
		if (MyTarget == null)
		{
			MyTarget 	= GameObject.Find (GameName + " Target");
		}
	}
	/// <summary>
    /// OnGUI this instance.
	/// </summary>
	void OnGUI () 
	{
		// Buttons take 15% of the screen width and a quarter of that in height, stacked at the top
		// right; on a 1000-pixel-wide screen each is 150 by 37.5 and the second row starts at y =
		// 47.5.
		float ButtonWidth 	= Screen.width * 0.15f;
		float ButtonHeight 	= ButtonWidth * 0.25f;
		
	//Exit
		Rect ButtonRect		
		=	new Rect 
			( Screen.width - ButtonWidth
			, 0		+ ( 10f + ButtonHeight) * 0
			, ButtonWidth, ButtonHeight
			);
		if (GUI.Button (ButtonRect, "EXIT"))
		{
			SetMainMenu ();
		}
		
	//Play
		ButtonRect		
		=	new Rect 
			( Screen.width - ButtonWidth
			, 0		+ ( 10f + ButtonHeight) * 1
			, ButtonWidth, ButtonHeight
			);
		// PLAY and RESET share the second-row rectangle, and the state decides which one is drawn.
		ArrayList List	= new ArrayList ();
		List.Add (GAMESTATE_STATEREADY);
		if (List.Contains (GameState) && GUI.Button (ButtonRect, "PLAY"))
		{
			// The state is switched before StartCoroutine, whose first run of the loop happens at
			// once and needs the playing state to enter.
			SetPlayerClone ();
			GameState		= GAMESTATE_STATEPLAYING;
			StartCoroutine (SetTouchesStart ());
		}
		
	//Reset
		List			= new ArrayList ();
		List.Add (GAMESTATE_STATEPLAYING);
		List.Add (GAMESTATE_STATEENDED);	
		if (List.Contains (GameState) && GUI.Button (ButtonRect, "RESET"))
		{
			SetReset ();
		}
		
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			SetMainMenu ();
		}
		
		if (GameState == null)
		{
			return ;
		}
		
		if (GameState.Equals ("" + GAMESTATE_STATEREADY))
		{
			GameMessage.GetComponent <GUIText> ().text 	= "";
			
			GameMessage.GetComponent <GUIText> ().text
				= GameInstruction;
		}
		
		if (GameState.Equals ("" + GAMESTATE_STATEPLAYING))
		{
			string Status = "";
			// For example, with north and west collected this reads "Collection:  N _ W _".
			Status 		+= "Collection: " + GetCollectionStatus ();
			
			// With the cheat flag on, every direction is filled each frame, so the round completes
			// at once.
			if (FlagCheat)
			{
				foreach (string Key in new string[] {COLLECTION_NORTH, COLLECTION_EAST, COLLECTION_WEST, COLLECTION_SOUTH})
				{
					string CheatChar 	= "" + Key.ToUpper ()[0];
					MyCollection["" + Key]["" + PROPERTY_FIELDKEY].Value	= "" + Key;
					MyCollection["" + Key]["" + PROPERTY_FIELDVALUE].Value	= "" + CheatChar;
				}
			}
			// OnGUI runs several times per frame, so the flag starts SetLevelNext only once when the
			// set is complete.
			if (IsCompleted ())
			{
				Status 		+= "\r\nNEWSBREAK...";
				if (!FlagLevelNext)
				{
					FlagLevelNext 	= true;
					StartCoroutine (SetLevelNext ());
				}
			}
			
			GameMessage.GetComponent <GUIText> ().text 	= "" + Status;
		}
		
		if (GameState.Equals ("" + GAMESTATE_STATEENDED))
		{
		}
	}
	/// <summary>
	/// Sets the touches start.
	/// </summary>
	/// <returns>The touches start.</returns>
	private IEnumerator SetTouchesStart ()
	{
		// Runs once per physics step while playing; each held arrow key turns the camera one
		// degree per step, and the loop ends when the state leaves playing.
		while (GameState.Equals (GAMESTATE_STATEPLAYING))
		{
			if (Input.GetKey (KeyCode.LeftArrow))
			{
				transform.Rotate (new Vector3 (0f, -1f, 0f));
			}
			if (Input.GetKey (KeyCode.RightArrow))
			{
				transform.Rotate (new Vector3 (0f, 1f, 0f));
			}
			
			if (PlayerClone != null && MyPlayer != null)
			{
				// Keeps the clone aligned with the scene player, whose yaw Update ties to the
				// camera.
				PlayerClone.transform.rotation 		= MyPlayer.transform.rotation;
			}
			
			if (FlagMouse)
			{
				if (Input.GetMouseButton (0))
				{
					SetTapHold (Input.mousePosition);
				}
			}
			else 
			if (Input.touchCount > 0)
			{
				// Only the first touch is examined because the loop breaks after it, and it counts
				// as a tap-hold only when it has just begun or is held still.
				ArrayList TouchPhases 	= new ArrayList ();
				TouchPhases.Add (TouchPhase.Began);
				TouchPhases.Add (TouchPhase.Stationary);
				foreach (Touch touch in Input.touches)
				{
					if (TouchPhases.Contains (touch.phase))
					{
						SetTapHold (touch.position);
					}
					break;
				}
			}
			
			yield return new WaitForFixedUpdate ();
		}
		yield return null;
	}
	/// <summary>
	/// Sets the touch.
	/// </summary>
	/// <param name="touch">Touch.</param>
	private void SetTouch (Touch touch)
	{
		// Raycasts the touch point and turns the camera one degree for each left or right button
		// held still under it.
		ArrayList TouchPhases;
		
		Vector3 TouchFinger	
			= new Vector3( touch.position.x, touch.position.y, 0);
		Ray ray 	
			= camera.ScreenPointToRay (TouchFinger);
		RaycastHit[] hits 	= Physics.RaycastAll(ray);
		foreach ( RaycastHit hit in hits)
		{
			if (hit.collider.gameObject.name.Equals (GameName + " Player(Clone)"))
			{
				TouchPhases 	= new ArrayList();
				TouchPhases.Add(TouchPhase.Began );
				if (TouchPhases.Contains (touch.phase))
				{
				}
			}
			
			if (hit.collider.gameObject.name.Equals (GameName + " Button Left"))
			{
				TouchPhases 	= new ArrayList();
				TouchPhases.Add(TouchPhase.Stationary);
				if (TouchPhases.Contains (touch.phase))
				{
					transform.Rotate(new Vector3 (0f, -1f, 0f));
				}
			}
			if (hit.collider.gameObject.name.Equals (GameName + " Button Right"))
			{
				TouchPhases 	= new ArrayList();
				TouchPhases.Add(TouchPhase.Stationary);
				if (TouchPhases.Contains (touch.phase))
				{
					transform.Rotate(new Vector3 (0f, 1f, 0f));
				}
			}
		}
	}
	/// <summary>
	/// Sets the player clone.
	/// </summary>
	private void SetPlayerClone ()
	{
		// The clone starts at the scene player's pose, drops 3.25 units and moves 5 units along
		// its own forward axis, then is parented to the camera so it follows the camera's turns.
		Vector3 CloneOffset 	= Vector3.zero;
		
		DestroyByPrefix (GameName + " Player(Clone)");
		
		PlayerClone 		= Instantiate (MyPlayer, MyPlayer.transform.position, MyPlayer.transform.rotation) as GameObject;
		CloneOffset 		= new Vector3 (0f, -3.25f, 0f);
		PlayerClone.transform.localPosition		+= CloneOffset;
		
		CloneOffset 		= PlayerClone.transform.forward * 5f;
		PlayerClone.transform.localPosition		+= CloneOffset;
		PlayerClone.transform.parent	= gameObject.transform;
		
	//MyNavigator
		PlayerClone.transform.Find (GameName + " Navigator").gameObject.renderer.enabled 	= false;
		// The navigator is hidden but scaled up fourfold; SetTapHold looks for it by name among
		// raycast hits to steer.
		PlayerClone.transform.Find (GameName + " Navigator").gameObject.transform.localScale 	= Vector3.one * 4f;
	}
	/// <summary>
	/// Sets the tap hold.
	/// </summary>
	/// <param name="TouchPosition">Touch position.</param>
	private void SetTapHold (Vector3 TouchPosition)
	{
		// Raycasts the screen point and acts on each object hit: the clone's navigator steers the
		// camera and the clone itself fires a bullet.
		GameObject MyParent = null;
		Vector3 TouchFinger	
			= new Vector3( TouchPosition.x, TouchPosition.y, 0);
		Ray ray 	
			= camera.ScreenPointToRay (TouchFinger);
		RaycastHit[] hits 	= Physics.RaycastAll(ray);
		foreach ( RaycastHit hit in hits)
		{
			
			if (hit.collider.gameObject.name.Equals (GameName + " Player(Clone)1"))
			{
				MyParent 		= hit.collider.gameObject;
				TouchFinger		= new Vector3( MyParent.transform.position.x + hit.point.x, MyParent.transform.position.y, MyParent.transform.position.z + 0.5f);
				MyParent.transform.LookAt (new Vector3 (TouchFinger.x, MyParent.transform.position.y, MyParent.transform.position.z));
				if (Mathf.Sin (MyParent.transform.rotation.eulerAngles.y * Mathf.Deg2Rad) < 0.0f)
				{
					transform.Rotate(new Vector3 (0f, -1f, 0f));
				}
				if (Mathf.Sin (MyParent.transform.rotation.eulerAngles.y * Mathf.Deg2Rad) > 0.0f)
				{
					transform.Rotate(new Vector3 (0f, 1f, 0f));
				}
			}
			
			if (hit.collider.gameObject.name.Equals (GameName + " Navigator") && hit.collider.gameObject.transform.parent.gameObject.name.Equals (GameName + " Player(Clone)"))
			{
				MyParent 		= hit.collider.gameObject.transform.parent.gameObject;
				
				float SpinAngle;
				float SpinRange	= 5f;
				float SpinOffset	= SpinRange * 0.25f;
				// Spin is the horizontal distance from screen center times 0.05, clamped to ±5
				// degrees, and a value below 1.25 in size leaves the method. On a 1000-pixel
				// screen, x = 800 gives 15, clamped to 5, a right turn; x = 520 gives 1 and
				// returns.
				SpinAngle 	= TouchPosition.x - Screen.width * 0.5f;
				SpinAngle 	*= 0.05f;
				SpinAngle 	= Mathf.Min (SpinAngle, 1f * SpinRange);
				SpinAngle 	= Mathf.Max (SpinAngle, -1f * SpinRange);
				if (Mathf.Abs (SpinAngle) < SpinOffset)
				{
					return ;
				}
				
				Animator animatorController	= MyParent.GetComponent <Animator> ();
				float CrossFadeTransition 	= 0.5f;
				if (SpinAngle < 0f)
				{
					animatorController.CrossFade (GameName + " Turn Left", CrossFadeTransition);
				}
				if (SpinAngle > 0f)
				{
					animatorController.CrossFade (GameName + " Turn Right", CrossFadeTransition);
				}
				if (SpinAngle == 0f)
				{
					animatorController.CrossFade (GameName + " Idle", CrossFadeTransition);
				}
				
				// The navigator's local yaw is set to the spin floored to whole degrees, and the
				// camera's yaw advances by the spin, also floored.
				TouchFinger		= new Vector3 (0f, Mathf.FloorToInt (SpinAngle), 0f);
				MyParent.transform.localEulerAngles 		= TouchFinger;
				transform.eulerAngles	= new Vector3 (transform.eulerAngles.x, Mathf.FloorToInt (transform.eulerAngles.y + SpinAngle) , transform.eulerAngles.z);
			}
			if (hit.collider.gameObject.name.Equals (GameName + " Player(Clone)"))
			{
				MyParent 		= hit.collider.gameObject;
				
				// A new bullet fires only when no bullet clone is found, and each is destroyed
				// after 2.5 seconds, so one bullet exists at a time.
				if (GameObject.Find (GameName + " Bullet(Clone)") == null)
				{
					GameObject Target 	= Instantiate(MyParent.transform.Find (GameName + " Bullet").gameObject) as GameObject;
					Target.transform.position 		= new Vector3( MyParent.transform.position.x, MyParent.transform.position.y + 2f, MyParent.transform.position.z);
					Target.transform.eulerAngles 	= new Vector3( MyParent.transform.eulerAngles.x + 90f, MyParent.transform.eulerAngles.y, MyParent.transform.eulerAngles.z);
					Target.renderer.material.SetColor ("_Color", new Color (UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value));
					Target.rigidbody.useGravity 			= true;
					Target.rigidbody.isKinematic 			= false;
					// Impulses of 50 forward and 25 up launch it in an arc under gravity.
					Target.rigidbody.AddForce (MyParent.transform.forward * 50f, ForceMode.Impulse);
					Target.rigidbody.AddForce (MyParent.transform.up * 25f, ForceMode.Impulse);
					Target.renderer.enabled					= true;
					Destroy (Target, 2.5f);
				}
			}
		}
		return ;
	}
	/// <summary>
	/// Gets the collection status.
	/// </summary>
	/// <returns>The collection status.</returns>
	private string GetCollectionStatus ()
	{
		// Builds a string like " N _ W _" in north, east, west, south order, with one uppercase
		// letter per collected direction and an underscore for each blank; it is empty when the
		// collection is null.
		string Result 	= "";
		
		string Key;
		if (MyCollection == null)
		{
			return Result;
		}
		foreach (string Directions in new string[] {COLLECTION_NORTH, COLLECTION_EAST, COLLECTION_WEST, COLLECTION_SOUTH})
		{
			Key = PROPERTY_FIELDVALUE;
			string KeyChar 	= "_";
			if (!MyCollection["" + Directions]["" + Key].Value.Trim().Equals (""))
			{
				KeyChar 	= MyCollection["" + Directions]["" + Key].Value.Trim().ToUpper();
			}
			Result 			+= " " + KeyChar;
		}
		return Result;
	}
	/// <summary>
	/// Sets the hit.
	/// </summary>
	/// <param name="TargetName">Target name.</param>
	public void SetHit (string TargetName)
	{
		string Key 	= "";
		
		// Matches the target's name suffix, e.g. a name ending in "Target East" maps to east and
		// records "E"; a name with no direction suffix changes nothing.
		foreach (string Directions in new string[] {COLLECTION_NORTH, COLLECTION_EAST, COLLECTION_WEST, COLLECTION_SOUTH})
		{
			if (TargetName.EndsWith (FirstCharToUpper (Directions)))
			{
				Key 		= "" + Directions;
				break ;
			}
		}
		
		if (!Key.Trim ().Equals (""))
		{
			MyCollection["" + Key]["" + PROPERTY_FIELDKEY].Value	= "" + Key;
			MyCollection["" + Key]["" + PROPERTY_FIELDVALUE].Value	= "" + Key.ToUpper ()[0];
		}
	}
	/// <summary>
	/// Determines whether this instance is completed.
	/// </summary>
	/// <returns><c>true</c> if this instance is completed; otherwise, <c>false</c>.</returns>
	public bool IsCompleted ()
	{
		// True only when all four values are non-blank; the first blank ends the check.
		bool result 		= true;
		
		foreach (string Directions in new string[] {COLLECTION_NORTH, COLLECTION_EAST, COLLECTION_WEST, COLLECTION_SOUTH})
		{
			if (MyCollection["" + Directions]["" + PROPERTY_FIELDVALUE].Value.Trim ().Equals (""))
			{
				result 	= false;
				break ;
			}
		}
		return result;
	}
	/// <summary>
	/// Sets the level next.
	/// </summary>
	/// <returns>The level next.</returns>
	private IEnumerator SetLevelNext ()
	{
		// The three-second wait leaves the completion message on screen before the scene named in
		// GameList loads.
		yield return new WaitForSeconds (3f);
		
		Application.LoadLevel (GameList ["" + GAMEITEM_IANTHEGUARDSUBGAME][PROPERTYKEY_GAMESCENE].Value);
		
		yield return null;
	}
}
