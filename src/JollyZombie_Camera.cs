/*
 * Runs the chase round from the camera: every frame it looks up scene objects by name, clears the
 * player's and opponent's spin and straightens them, and while the state is playing it moves the
 * player toward the goal's z and the opponent toward the player's z, slightly faster. It also
 * orbits a marker around the player and ties the cinema camera to that marker. GameState and
 * MyScore are static, so JollyZombie_Player can end the round or score without holding a
 * reference. OnGUI moves between ready, playing and ended: PLAY starts the input-polling and
 * countdown coroutines, and RESET calls SetReset, which puts everything back in place. A tap makes
 * a grounded player jump, and nearing the obstacle brings the moon cutscene camera to the front
 * for two seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class JollyZombie_Camera : JollyZombie_Common
{
	/// <summary>
	/// Seconds the countdown starts from; both SetReset and SetTimerStart load it into MyTimer.
	/// </summary>
	private const int COUNTDOWN_SECONDS = 10;
	
	//Game Specific
	public static string GAMESTATE_STATEREADY = "ready";
	public static string GAMESTATE_STATEPLAYING = "playing";
	public static string GAMESTATE_STATEENDED = "ended";
	/// <summary>
	/// Compared with Equals against the three constants above; written by OnGUI, SetReset and
	/// JollyZombie_Player.
	/// </summary>
	public static string GameState { get; set; }
	
	protected GameObject GameMessage { get; set; }//GameObject of GUIText, used to display message regarding game
	/// <summary>
	/// Incremented by JollyZombie_Player on reaching the goal; OnGUI reports Won at 1 or more.
	/// </summary>
	public static int MyScore { get; set; }
	
	/// <summary>
	/// Chosen once in SetReset from Input.mousePresent; SetTouchesStart then reads either mouse
	/// button 0 or touches, not both.
	/// </summary>
	protected bool FlagMouse { get; set; }//Indicates usage of mouse or touch, "true" for flagging of "Input.mousePresent" checks
	private int MyTimer { get; set; }//Timer, used in game for a countdown
	private GameObject MyPlayer { get; set; }//First Player, category GameObject
	private GameObject MyOpponent { get; set; }//Second Player, category GameObject	
	private GameObject MyGoal { get; set; }//Goal, category GameObject
	private GameObject CameraCinema { get; set; }//GameObject, which is the Cinema camera, in which it is used to facilitate displaying of first player
	private GameObject CameraPlayerMarker { get; set; }//GameObject, which is the Player Marker camera, in which it is used to display the first player's perspective in relation to the opponent.
	private GameObject CameraCutsceneMoon { get; set; }//GameObject, which is the Cutscene camera, in which it is used to a a cutscene
	private GameObject MyObstacle { get; set; }
	public bool PlayerStops { get; set; }
	
	protected string GameInstruction;//Description of instruction, used to display instructions regarding the game

	private void Start()
	{
		SetStart();
	}
	
	private void Update()
	{
		SetGameObjects();
		
		//Stop Player
		MyPlayer.rigidbody.isKinematic = false;
		MyPlayer.rigidbody.angularVelocity = Vector3.zero;
		float MyStep;
		Vector3 MyPosition;
		
		//Align Player
		Quaternion MyRotation = new Quaternion();
		// The target is the identity rotation and RotateTowards turns at most 10 degrees per
		// frame, so a player tipped to -90 on x by the obstacle trigger needs 9 frames to stand
		// upright again.
		MyRotation.eulerAngles = Vector3.zero;
		float TurnSpeed = 10.0f;
		MyPlayer.transform.rotation = Quaternion.RotateTowards(MyPlayer.transform.rotation, 
				MyRotation, TurnSpeed);
		MyPlayer.rigidbody.isKinematic = true;
		// Puts the Animator into playback mode every frame; only the playing branch below calls
		// StopPlayback, so both characters are animated only while playing.
		MyPlayer.GetComponent<Animator>().StartPlayback();
		
		//Stop Opponent
		MyOpponent.rigidbody.isKinematic = false;
		MyOpponent.rigidbody.angularVelocity = Vector3.zero;
		MyOpponent.transform.eulerAngles = Vector3.zero;
		MyOpponent.rigidbody.isKinematic = true;
		MyOpponent.GetComponent<Animator>().StartPlayback();
		
		if(GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			MyPosition = MyPlayer.transform.position;
			MyPosition = new Vector3(MyPosition.x, MyPosition.y, MyGoal.transform.position.z);
			// Moves 2.5 units per second; the opponent moves 1.1 times that, 2.75 units per
			// second, closing 0.25 units per second. The 5-unit start gap from SetReset therefore
			// closes in about 20 seconds if both move without a stop.
			MyStep = Time.deltaTime * 2.5f;
			
			// The player advances only while its Euler angles equal zero, so while the obstacle
			// has it tipped it holds position and the zombie gains.
			if(MyPlayer.transform.eulerAngles.Equals (Vector3.zero))
			{
				MyPlayer.transform.position = Vector3.MoveTowards(MyPlayer.transform.position, MyPosition, MyStep); //RUN character forward
			}
			
			MyPosition = MyOpponent.transform.position;
			// The opponent keeps its own x and y and chases the player's current z only.
			MyPosition = new Vector3(MyPosition.x, MyPosition.y, MyPlayer.transform.position.z);
			MyOpponent.transform.position = Vector3.MoveTowards(MyOpponent.transform.position, MyPosition, MyStep * 1.1f); //ZOMBIE character follows forward
			
			//Place the Player marker above the player, camera will use this marker as its focal point.
			MyPosition = MyPlayer.transform.up;
			// The rotation axis is the player's up plus a fixed offset; the marker, parented to
			// the player in SetReset, orbits it by 1 degree per frame.
			MyPosition += new Vector3 (0, -90, 45);
			CameraPlayerMarker.transform.RotateAround(MyPlayer.transform.position, MyPosition, 1.0f);
			
			//Tether camera to player
			CameraCinema.transform.position = CameraPlayerMarker.transform.position;
			CameraCinema.transform.LookAt(MyPlayer.transform);
			
			// Fires within 2.25 units of the obstacle on z, and only while the moon camera is not
			// already in front, so the coroutine is not restarted on every frame of its two
			// seconds.
			if(Mathf.Abs(MyPlayer.transform.position.z - MyObstacle.transform.position.z) < 2.25f &&
					CameraCutsceneMoon.camera.depth <= CameraCinema.camera.depth)
			{
				StartCoroutine(SetCutsceneMoonStart());
			}
			
			
			// At or below y=0 the player counts as grounded: it is snapped to y=0 and the goal's x
			// with physics off. Above that it is in a jump, and gravity and physics run.
			if(MyPlayer.transform.position.y <= 0.0f)
			{
				MyPosition = new Vector3(MyGoal.transform.position.x, 0, MyPlayer.transform.position.z);
				
				MyPlayer.rigidbody.useGravity = false;
				MyPlayer.rigidbody.isKinematic = true;
				MyPlayer.transform.position = MyPosition;
			}
			else
			{
				MyPlayer.rigidbody.useGravity = true;
				MyPlayer.rigidbody.isKinematic = false;
			}
			
			MyOpponent.GetComponent<Animator>().StopPlayback();
			MyPlayer.GetComponent<Animator>().StopPlayback();
			
			// With FlagCheat set, MyTimer is forced back to 1 on every playing frame.
			if(FlagCheat)
			{
				MyTimer = 1;
			}
		}
		
		if(GameState.Equals(GAMESTATE_STATEENDED))
		{
			// Once the round has ended, the moon camera is kept at a higher depth than the cinema
			// camera so it stays on top.
			if(CameraCutsceneMoon.camera.depth <= CameraCinema.camera.depth)
			{
				CameraCutsceneMoon.camera.depth = CameraCinema.camera.depth + 1.0f;
			}
		}
	}
	
	/// <summary>
	/// Each Find runs only while its field is null, so the name lookups happen once per object;
	/// every "&lt;GameName&gt; ..." object must exist before Update uses it.
	/// </summary>
	protected override void SetGameObjects()
	{
		base.SetGameObjects();
		
		if(GameMessage == null)
		{
			GameMessage = GameObject.Find(GameName + " Game Message");
		}
		if(MyOpponent == null)
		{
			MyOpponent = GameObject.Find(GameName + " Opponent");
		}
		if(MyPlayer == null)
		{
			MyPlayer = GameObject.Find(GameName + " Player");
		}
		if(MyGoal == null)
		{
			MyGoal = GameObject.Find(GameName + " Goal");
		}
		if(CameraCinema == null)
		{
			CameraCinema = GameObject.Find(GameName + " Camera Cinema");
		}
		if(CameraPlayerMarker == null)
		{
			CameraPlayerMarker = GameObject.Find(GameName + " Camera Player Marker");
		}
		if(CameraCutsceneMoon == null)
		{
			CameraCutsceneMoon = GameObject.Find(GameName + " Camera Cutscene Moon");
		}
		if(MyObstacle == null)
		{
			MyObstacle = GameObject.Find(GameName + " Obstacle");
		}
	}
	
	/// <summary>
	/// Brings the round back to ready with zero score and a full timer, rebuilds the instruction
	/// text and repositions the player, opponent and cameras relative to this object.
	/// </summary>
	public override void SetReset()
	{
		base.SetReset();
		
		//Set Game
		GameState = GAMESTATE_STATEREADY;
		MyScore = 0;
		MyTimer = COUNTDOWN_SECONDS;
		
		//Set Game Instruction
		GameInstruction = string.Empty + 
				GameName.ToUpper() + 
				"\r\n\r\n" +
				"Requirements: " + 
				GetGameRequirements() + 
				"\r\n\r\n" +
				"Tap PLAY to start.\r\n" +
				"Tap to jump over obstacle to make an escape from zombie.\r\n";
		
		//Set Mouse Usage
		FlagMouse = false;
		if(Input.mousePresent)
		{
			FlagMouse = true;
		}
		
		//Set Player
		SetGameObjects();
		
		// The player starts 5 units ahead on z and the opponent at this object's position; that
		// gap is all the zombie must close.
		MyPlayer.transform.position = transform.position;
		MyPlayer.transform.position += new Vector3(0, 0, 5);
		
		MyOpponent.transform.position = transform.position;
		
		CameraCinema.transform.position = transform.position;
		CameraCinema.transform.rotation = transform.rotation;
		
		// Parenting makes the marker follow the player, and local (0,0,-5) starts it 5 units
		// behind in the player's frame before Update orbits it.
		CameraPlayerMarker.transform.parent = MyPlayer.transform;
		CameraPlayerMarker.transform.localPosition = Vector3.zero;
		CameraPlayerMarker.transform.localPosition += new Vector3(0, 0, -5);
		
		// Depth 0 lets the proximity check in Update fire again, since that check needs the moon
		// depth not to exceed the cinema camera's.
		CameraCutsceneMoon.camera.depth = 0.0f;
		
		PlayerStops = false;
		
		//Destroy Previous Players Ammunition(Overkill but works)
		DestroyByPrefix(GameName + " Target(Clone)");
		
		//Stop all coroutines
		StopAllCoroutines();
		FlagStarted = true;
	}
	
	private void OnGUI()
	{
		// Buttons are 15% of screen width and a quarter of that tall, stacked at the right edge
		// with 10-pixel gaps; on a 1280-wide screen they are 192x48, and the second row starts at
		// y=58.
		float MyWidth = Screen.width * 0.15f;
		float MyHeight = MyWidth * 0.25f;
		float GapHeight = 10.0f;
		
		//Exit Button
		Rect MyRect = new Rect(Screen.width - MyWidth, 
				0.0f + ((GapHeight + MyHeight) * 0), MyWidth, MyHeight);
		// After the round ends, EXIT passes GameName to SetGameLoad and returns, skipping the rest
		// of this GUI pass; in any other state it goes to the main menu.
		if(GUI.Button(MyRect, "EXIT"))
		{
			ArrayList MyState = new ArrayList();
			MyState.Add(GAMESTATE_STATEENDED);
			
			if(MyState.Contains(GameState))
			{
				SetGameLoad(string.Empty + GameName, 0.0f);
				return;
			}
			else
			{
				SetMainMenu();
			}
		}
		
		//Play Button
		MyRect = new Rect(Screen.width - MyWidth, 
				0.0f + ((GapHeight + MyHeight) * 1), MyWidth, MyHeight);
		ArrayList MyStates = new ArrayList();
		MyStates.Add(GAMESTATE_STATEREADY);
		// PLAY and RESET share the second slot and never show together: PLAY appears only in
		// ready, RESET only in playing or ended.
		if(MyStates.Contains(GameState))
		{
			if(GUI.Button(MyRect, "PLAY"))
			{
				// The state must be playing before the coroutines start, because both loop only
				// while it stays playing.
				GameState = GAMESTATE_STATEPLAYING;
				StartCoroutine(SetTouchesStart());
				StartCoroutine(SetTimerStart());
			}
		}
		
		//Restart Game Button
		MyStates = new ArrayList();
		MyStates.Add(GAMESTATE_STATEPLAYING);
		MyStates.Add(GAMESTATE_STATEENDED);
		if(MyStates.Contains(GameState))
		{
			if(GUI.Button(MyRect, "RESET"))
			{
				SetReset();
			}
		}
		
		//Back
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SetMainMenu();
		}

		//Messages regarding game
		if(GameState.Equals(string.Empty + GAMESTATE_STATEREADY))
		{
			GameMessage.GetComponent<GUIText>().text = string.Empty;
			GameMessage.GetComponent<GUIText>().text = GameInstruction;
		}
		if(GameState.Equals(string.Empty + GAMESTATE_STATEPLAYING))
		{
			string MyTemp = "Timer: " + MyTimer + "\r\n" +
					"Score: " + MyScore + "\r\n";
			MyTemp = string.Empty;
			GameMessage.GetComponent<GUIText>().text = MyTemp;
		}
		// The result depends only on the score: Won at 1 or more, otherwise Lost.
		if(GameState.Equals(string.Empty + GAMESTATE_STATEENDED))
		{
			string MyTemp = "Final Score: " + MyScore + "\r\n";
			MyTemp = "Lost";
			if(MyScore >= 1)
			{
				MyTemp = "Won";
			}
			MyTemp += "\r\n" + "Tap EXIT / RESET to continue.\r\n";
			
			GameMessage.GetComponent<GUIText>().text = string.Empty + MyTemp;
		}
	}
	
	/// <summary>
	/// Polls once per physics step while playing. A held left mouse button calls SetTapHold on
	/// every step; with touch, only the first touch is examined, and it counts while moving or
	/// stationary but not on the frame it begins.
	/// </summary>
	protected virtual IEnumerator SetTouchesStart()
	{
		while(GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			if(FlagMouse)
			{
				if(Input.GetMouseButton(0))
				{
					SetTapHold(Input.mousePosition);
				}
			}
			else
			{
				if(Input.touchCount > 0)
				{
					ArrayList TouchPhases = new ArrayList();
					TouchPhases.Add(TouchPhase.Moved);
					TouchPhases.Add(TouchPhase.Stationary);
					foreach(Touch touch in Input.touches)
					{
						if(TouchPhases.Contains(touch.phase))
						{
							SetTapHold(touch.position);
						}
						break;
					}
				}
			}
			yield return new WaitForFixedUpdate();
		}
		yield return null;
	}
	
	/// <summary>
	/// Works from a screen position, with the same Vector3 used for mouse and touch input.
	/// </summary>
	protected virtual void SetTapHold(Vector3 TouchPosition)
	{
		Vector3 MyPosition = new Vector3(TouchPosition.x, TouchPosition.y, 0);
		Ray MyRay = camera.ScreenPointToRay(MyPosition);//Cast an invisible Ray from the camera
		RaycastHit[] MyHits = Physics.RaycastAll(MyRay);
		
		GameObject MyTemp;
		foreach(RaycastHit MyHit in MyHits)//MyHit is used to check what object the Ray collided with.
		{
			MyTemp = MyHit.collider.gameObject;
			
			if(MyTemp.Equals(MyHit.collider.gameObject))
			{
			}
		}
		
		//Player jump
		if(MyPlayer.transform.position.y <= 0.0f)
		{
			Vector3 MyForce = MyPlayer.transform.up * 10.0f;
			MyPosition = new Vector3(0, 0.2f, 0);
			MyPlayer.transform.position += MyPosition;
			MyPlayer.rigidbody.useGravity = true;
			MyPlayer.rigidbody.isKinematic = false;
			MyPlayer.rigidbody.AddForce(MyForce, ForceMode.Impulse);
		}
	}
	
	/// <summary>
	/// Counts MyTimer down by one each second from 10, stopping at 0 or as soon as the state leaves
	/// playing.
	/// </summary>
	private IEnumerator SetTimerStart()
	{
		MyTimer = COUNTDOWN_SECONDS;
		while(GameState.Equals(GAMESTATE_STATEPLAYING) && MyTimer > 0)
		{
			yield return new WaitForSeconds(1.0f);
			MyTimer--;
		}
		StopCoroutine(SetTimerStart());
		yield return null;
	}
	
	/// <summary>
	/// Brings the moon camera in front of the cinema camera for two seconds, then restores the
	/// saved depth. If the player is still within 2.25 units of the obstacle at that point, Update
	/// starts it again.
	/// </summary>
	private IEnumerator SetCutsceneMoonStart()
	{
		float originalDepth = CameraCutsceneMoon.camera.depth;
		
		CameraCutsceneMoon.camera.depth = CameraCinema.camera.depth + 1.0f;
		yield return new WaitForSeconds(2.00f);
		CameraCutsceneMoon.camera.depth = originalDepth;
		
		StopCoroutine(SetCutsceneMoonStart());
		yield return null;
	}
}
