/*
 * Runs an air-hockey round from the camera object. Each frame it finds the puck and both mallets
 * by name. Outside play it parks them at rest at the camera. During play it holds them on one
 * depth, returns any that leave view and steers the computer mallet. OnGUI moves the shared state
 * from ready to playing, starting the touch and countdown coroutines, and shows the buttons and
 * score text. Goal objects add to the static scores, and SetReset returns everything to ready and
 * stops all coroutines.
 */
using UnityEngine;
using System.Collections;

public class AircraftHockey_Camera : EvreTra_Common 
{
	/// <summary>
	/// Local z that the puck and mallets are held at during play, and the depth used to turn screen
	/// points into world points, so the pointer lands on the same plane.
	/// </summary>
	private const float DEPTH_AXISZ = 1.0f;
	public const int COUNTDOWN_SECONDS = 20;
	
	public static string GAMESTATE_STATEREADY = "ready";
	public static string GAMESTATE_STATEPLAYING = "playing";
	public static string GAMESTATE_STATEENDED = "ended";
	
	/// <summary>
	/// GameState holds one of the three strings above. It and both scores are static, so the goal
	/// script can change them through the class name.
	/// </summary>
	public static string GameState { get; set; }
	
	private GameObject GameMessage { get; set; }
	protected GameObject MyTarget { get; set; }
	public static int MyScore { get; set; }
	
	protected string GameInstruction;
	protected bool FlagMouse { get; set; }
	
	private GameObject PlayerHuman { get; set; }
	private GameObject PlayerComputer { get; set; }
	public static int ScoreComputer { get; set; }
	
	public int MyTimer { get; set; }
	
	// Use this for initialization
	void Start () 
	{
		SetStart();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Name lookups repeat only for references that are still null.
		SetGameObjects();
		
		// Default - stay in Place.
		transform.position = Vector3.zero;
		
		// Skip Updates when not playing
		if(GameState.Equals(GAMESTATE_STATEPLAYING) == false)
		{
			// Object Initial Placement
			GameObject[] Players = {MyTarget, PlayerHuman, PlayerComputer};
			// Outside play all three objects sit at the camera origin with their motion cleared,
			// so Play starts from rest.
			foreach(GameObject Player in Players)
			{
				Player.transform.position = transform.position;
				Player.transform.rotation = transform.rotation;
				
				// Force simulation
				Player.rigidbody.useGravity = true;
				Player.rigidbody.isKinematic = false;
				
				// Zero remaining Velocity
				Player.rigidbody.velocity = Vector3.zero;
				Player.rigidbody.angularVelocity = Vector3.zero;
			}
		}
		
		// Only when playing
		if(GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			// A set FlagCheat ends the round, and both coroutines leave their loops at their next
			// check.
			if(FlagCheat == true)
			{
				GameState = GAMESTATE_STATEENDED;
			}
			
			// Force Gravity to zero
			Physics.gravity = Vector3.zero;
			
			// Slow Rotation Effect
			transform.eulerAngles += new Vector3(0, 0.1f, 0);

			// Movement of Object
			GameObject[] Players = {MyTarget, PlayerHuman, PlayerComputer};
			foreach(GameObject Player in Players)
			{
				if(Player==null) continue;
				if(Player!=null)
				{
					// Force simulation
					Player.rigidbody.isKinematic = false;
					Player.rigidbody.useGravity = true;
					
					// Zero last rotation
					Player.rigidbody.angularVelocity = Vector3.zero;
					
					// Z depth set by me
					Vector3 currentLocalPosition = Player.transform.localPosition;
					// Only local z is forced: a mallet at (0.4, -1.2, 0.7) becomes (0.4, -1.2, 1),
					// leaving x and y free on the table.
					Player.transform.localPosition = new Vector3(currentLocalPosition.x,currentLocalPosition.y,DEPTH_AXISZ);
					
					// Adjust rotation
					Player.transform.eulerAngles = new Vector3(transform.eulerAngles.x-90,transform.eulerAngles.y,transform.eulerAngles.z);
					
					// Reset when not Visible
					if(Player.renderer.isVisible==false)
					{
						// An object out of view is put back. The puck goes to world (0, 0, 1), the
						// computer mallet to three quarters of screen width and half height, and
						// the human mallet to one quarter. On a 1280 by 720 screen those are
						// pixels (960, 360) and (320, 360).
						Vector3 newPosition = new Vector3(Vector3.zero.x, Vector3.zero.y, Vector3.zero.z + DEPTH_AXISZ);
						
						// Zero last force of impact
						Player.rigidbody.velocity = Vector3.zero;
						
						if(Player.Equals(PlayerComputer))
						{
							newPosition = camera.ScreenToWorldPoint(new Vector3( Screen.width * 0.75f, Screen.height * 0.5f, DEPTH_AXISZ ));
						}
						if(Player.Equals(PlayerHuman))
						{
							newPosition = camera.ScreenToWorldPoint(new Vector3( Screen.width * 0.25f, Screen.height * 0.5f, DEPTH_AXISZ ));
						}
						Player.transform.position = newPosition;
					}
					
					// Human Light Reduction
					if(Player.Equals(MyTarget))
					{
						// The puck's mass tracks half the human mallet's mass each frame, e.g.
						// mallet mass 2 gives puck mass 1.
						Player.rigidbody.mass = PlayerHuman.rigidbody.mass * 0.5f;
						Player.rigidbody.angularDrag = 0f;
					}
					
					// Computer Movement
					if(Player.Equals(PlayerComputer))
					{
						// Victory Driven - Computer Chase
						float speed = 5*Time.deltaTime;
						// The computer mallet moves along one column: x is fixed at three quarters
						// of screen width and y is copied from the puck. At 5 units per second and
						// 60 frames per second that is about 0.083 units per frame.
						Vector3 targetPosition = new Vector3(camera.ScreenToWorldPoint(new Vector3( Screen.width * 0.75f, Screen.height * 0.5f, DEPTH_AXISZ )).x, MyTarget.transform.position.y,Player.transform.position.z);
						Player.transform.position = Vector3.MoveTowards(Player.transform.position,targetPosition,speed);
						Player.transform.Find("New Text").gameObject.GetComponent<TextMesh>().text = "B";
					}
					if(Player.Equals(PlayerHuman))
					{
						Player.transform.Find("New Text").gameObject.GetComponent<TextMesh>().text = "A";
					}

				}
			}
		}
	}
	
	// Game Reset
	protected override void SetStart()
	{
		base.SetStart();
		
		// Reset Orientation Change
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}
	
	/// <summary>
	/// Clears both scores and the timer, turns the gyroscope off, picks mouse or touch input,
	/// removes spawned puck clones and stops every coroutine, so no input or countdown loop from
	/// the last round survives.
	/// </summary>
	public override void SetReset()
	{
		base.SetReset();
		
		// GameName is set first because the instruction text, the clone prefix and the name
		// lookups are built from it.
		GameName = string.Empty + GAMEITEM_AIRCRAFTHOCKEY;
		
		GameState = GAMESTATE_STATEREADY;
		MyScore = 0;
		ScoreComputer = 0;
		
		Input.gyro.enabled = false;
		GameInstruction = string.Empty+GameName.ToUpper()+"\r\n\r\nRequirements: "+GetGameRequirements()+"\r\n\r\nTap PLAY to start.\r\nTap drag mallet 'A' to score goal by striking the puck.\r\n";
		
		// Enable orthographic camera
		camera.orthographic = true;
		
		// Set Timer
		MyTimer = 0;
		
		// Adjust flag based on platform
		FlagMouse = false;
		if(Input.mousePresent == true)
		{
			FlagMouse = true;
		}
		
		// Load Initial State
		DestroyByPrefix(GameName+" Target(Clone)");
		
		// Stop Coroutines
		StopAllCoroutines();
		
		// Close
		FlagStarted = true;
	}
	
	protected override void SetGameObjects()
	{
		base.SetGameObjects();
		
		if(GameMessage==null)
		{
			GameMessage = GameObject.Find(GameName+" Game Message");
		}
		if(MyTarget==null)
		{
			MyTarget = GameObject.Find(GameName+" Target");
		}
		if(PlayerHuman==null)
		{
			PlayerHuman = GameObject.Find(GameName+" Player Human");
		}
		if(PlayerComputer==null)
		{
			PlayerComputer = GameObject.Find(GameName+" Player Computer");
		}
	}
	
	void OnGUI()
	{
		// Exit Button
		float ButtonWidth = Screen.width * 0.15f;
		float ButtonHeight = ButtonWidth * 0.25f;
		// Buttons are 15% of screen width and a quarter of that high, stacked on the right with a
		// 10 pixel gap. On a 1280 wide screen each is 192 by 48, the first at y 0 and the next at
		// y 58.
		Rect ButtonExit = new Rect(Screen.width - ButtonWidth, 0 + (10+ButtonHeight) * 0, ButtonWidth, ButtonHeight);
		if(GUI.Button(ButtonExit, "EXIT"))
		{
			// Leave Game & look for Zero on Sensor
			System.Collections.ArrayList GameStateValues = new System.Collections.ArrayList();
			GameStateValues.Add(GAMESTATE_STATEENDED);
			// Exit from the ended state reloads this game; from ready or playing it opens the main
			// menu.
			if(GameStateValues.Contains(GameState))
			{
				SetGameLoad(string.Empty+GameName, 0); // Return Game
				return;
			}
			else
			{
				SetMainMenu(); // Main Menu
			}
		}
		
		// Play / Reset / Quit Buttons
		ButtonExit = new Rect(Screen.width - ButtonWidth, 0 + (10+ButtonHeight) * 1, ButtonWidth, ButtonHeight);
		
		// Play Button
		System.Collections.ArrayList GameStateValuesPlay = new System.Collections.ArrayList();
		GameStateValuesPlay.Add(GAMESTATE_STATEREADY);
		// Play and Reset share the second slot. Their state lists never overlap, so only one is
		// drawn.
		if(GameStateValuesPlay.Contains(GameState))
		{
			if(GUI.Button(ButtonExit, "PLAY"))
			{
				// Play Game
				GameState = GAMESTATE_STATEPLAYING;
				// Both coroutines loop only while playing, so the state is set before they start.
				StartCoroutine(SetTouchesStart());
				
				// Start Timer
				StartCoroutine(SetTimerStart());
				
				// Enable Gyroscopic Device
				Input.gyro.enabled = true;
			}
		}

		// Reset Button
		System.Collections.ArrayList GameStateValuesReset = new System.Collections.ArrayList();
		GameStateValuesReset.Add(GAMESTATE_STATEPLAYING);
		GameStateValuesReset.Add(GAMESTATE_STATEENDED);
		if(GameStateValuesReset.Contains(GameState))
		{
			if(GUI.Button(ButtonExit, "RESET"))
			{
				SetReset();
			}
		}
		
		// Escape to Start/Main
		if( Input.GetKeyDown(KeyCode.Escape) ) 
		{
			SetMainMenu();
		}
		
		// Game Message Output
		if(GameState.Equals(string.Empty+GAMESTATE_STATEREADY))
		{
			GameMessage.GetComponent<GUIText>().text = string.Empty;
			GameMessage.GetComponent<GUIText>().text = GameInstruction;
		}
		// Game Message Output
		if(GameState.Equals(string.Empty+GAMESTATE_STATEPLAYING))
		{
			GameMessage.GetComponent<GUIText>().text = "Timer: "+MyTimer+"\r\nA : "+MyScore+" - B : "+ScoreComputer;
		}
		// Game Message Output
		if(GameState.Equals(string.Empty+GAMESTATE_STATEENDED))
		{
			GameMessage.GetComponent<GUIText>().text = "Final Score\r\nA : "+MyScore+" - B : "+ScoreComputer;
		}
	}
	
	/// <summary>
	/// Polls once per physics step while playing. It reads the held left mouse button, or only the
	/// first touch, which counts when moved or held still, so a touch's Began frame moves nothing.
	/// </summary>
	IEnumerator SetTouchesStart() 
	{
		while(GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			// Platform test
			if(FlagMouse==true)
			{
				if(Input.GetMouseButton(0))
				{
					SetTapHold(Input.mousePosition);
				}
			}
			else
			{
				if(Input.touchCount>0)
				{
					System.Collections.ArrayList TouchPhases = new System.Collections.ArrayList();
					TouchPhases.Add(TouchPhase.Moved);
					TouchPhases.Add(TouchPhase.Stationary);
					foreach(Touch touch in Input.touches)
					{
						if(TouchPhases.Contains(touch.phase))
						{
							SetTapHold(touch.position); // Target tap
						}
						break;
					  
					}
				}
			}
			yield return new WaitForFixedUpdate(); // Responsive
		}
		yield return null;
	}
	
	/// <summary>
	/// The human mallet jumps to the pointer, turned into a world point at depth 1, on every call.
	/// </summary>
	void SetTapHold(Vector3 TouchPosition)
	{
		Vector3 touchPos = new Vector3(TouchPosition.x, TouchPosition.y, 0.0f);
		Ray ray = camera.ScreenPointToRay(touchPos);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		
		foreach(RaycastHit hit in hits)
		{
			GameObject obj = hit.collider.gameObject;
			
			// Target tap
			if(obj.Equals(PlayerHuman))
			{
				// Break out of loop - nothing is longer needed
				break;
			}
		}
		// Hover the Plane
		PlayerHuman.transform.position = camera.ScreenToWorldPoint(new Vector3(TouchPosition.x, TouchPosition.y, DEPTH_AXISZ));
	}
	
	void OnApplicationQuit()
	{
		Input.gyro.enabled = false;
	}
	
	/// <summary>
	/// Moves the camera to the origin and orients it from the gyroscope attitude with z and w
	/// negated. It then turns it -90 degrees about world right around its own position.
	/// </summary>
	protected void SetCameraPanning()
	{
		float Sensitivity = 1.0f;
		
		// Working solution
		Vector3 position = this.transform.position;
		position.y = Vector3.Dot( Input.gyro.gravity, Vector3.up ) * Sensitivity;
		Vector3 acceleration = Vector3.zero;
		acceleration.x = -Input.acceleration.y;
		acceleration.z = Input.acceleration.x;
		
		transform.position = Vector3.zero;
		Quaternion gyroRotation = Input.gyro.attitude;
		transform.rotation = new Quaternion(gyroRotation.x,gyroRotation.y, -gyroRotation.z,-gyroRotation.w);
		transform.RotateAround(gameObject.camera.transform.position,Vector3.right,-90f);
	}
	
	IEnumerator SetTimerStart()
	{
		MyTimer = COUNTDOWN_SECONDS;
		// Runs while playing and the timer is at least 0, so 20 counts down to -1 over about 21
		// seconds. Ending the state in the same step keeps -1 off the screen.
		while(GameState.Equals(GAMESTATE_STATEPLAYING) && MyTimer >= 0)
		{
			yield return new WaitForSeconds(1);
			MyTimer--;
		}

		// Load
		GameState = GAMESTATE_STATEENDED;
		
		// Stop Coroutine
		StopCoroutine(SetTimerStart());
		
		yield return null;
	}
	
}
