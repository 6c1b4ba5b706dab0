/*
 * Runs a tilt game from the camera object. While playing, sideways device tilt pushes the player's
 * rigid body, and once the shared state is ended the player component is told to disappear every
 * frame. OnGUI moves the state from ready to playing, starting the touch and countdown coroutines,
 * and in the ended state shows one random success or failure line chosen by score. SetStart
 * records the player's starting pose, and SetReset puts the player back to it and returns to
 * ready.
 */
using UnityEngine;
using System.Collections;

public class AmateurDivingInstructor_Camera : AmateurDivingInstructor_Common 
{
	private const int COUNTDOWN_SECONDS = 10;
	
	/// <summary>
	/// GameState and MyScore are static, so one value is shared across instances.
	/// </summary>
	public static string GameState 
	{	
		get;	
		set;	
	}
	public static string GAMESTATE_STATEREADY = "ready";
	public static string GAMESTATE_STATEPLAYING = "playing";
	public static string GAMESTATE_STATEENDED = "ended";
	
	protected GameObject GameMessage { get; set; }
	public static int MyScore { get; set; }
	protected string GameInstruction;
	
	protected bool FlagMouse { get; set; }
	
	private int MyTimer {get; set;}
	
	/// <summary>
	/// The player pose captured in SetStart and restored by SetPlayerReset on each reset.
	/// </summary>
	private Vector3 OriginalPlayerPosition;
	private Quaternion OriginalPlayerRotation;
	
	private GameObject MyPlayer { get; set; }
	private GameObject MyTarget { get; set; }
	
	// Using this for initialization
	void Start () 
	{
		SetStart();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While playing, each frame pushes the player by impulse acceleration.x × 10 × deltaTime,
		// e.g. a tilt of 0.5 at 60 frames per second gives about 0.083.
		SetGameObjects();
		
		// Play State Changes
		if(GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			// Building MyPlayer movement
			Vector3 movement = new Vector3(Input.acceleration.x * 10, 0.0f, 0);
			
			// Add constant force
			MyPlayer.rigidbody.AddForce(movement*Time.deltaTime,ForceMode.Impulse);
			
			// Update test
			if(FlagCheat == true)
			{
				// The ended branch below then runs on this same frame.
				GameState = GAMESTATE_STATEENDED;
			}
		}
		
		// Ended State Changes
		if(GameState.Equals(GAMESTATE_STATEENDED) && MyPlayer != null)
		{
			// Scale Player object off camera
			MyPlayer.GetComponent<AmateurDivingInstructor_Player>().SetPlayerDisappear();
		}
	}
	
	/// <summary>
	/// Back to ready: score and timer are restored, the instruction is rebuilt, the input mode is
	/// chosen and spawned clones are removed. The player is put back to its captured pose if found,
	/// and all coroutines are stopped.
	/// </summary>
	public override void SetReset()
	{
		base.SetReset();

		GameState = GAMESTATE_STATEREADY;
		MyScore = 0;
		MyTimer = COUNTDOWN_SECONDS;
		
		GameInstruction = string.Empty+GameName.ToUpper()+"\r\n\r\nRequirements: "+GetGameRequirements()+"\r\n\r\nTap PLAY to start.\r\nTilt device sideways\r\nto tip player over.\r\n";
		
		// Safe test
		FlagMouse = false; // Platform-Release logic
		if(Input.mousePresent == true)
		{
			FlagMouse = true; // Platform-Debug logic
		}
		
		// Surface Pool reset
		DestroyByPrefix(GameName+" Target(Clone)");

		// Reset MyPlayer
		if(MyPlayer != null)
		{
			SetPlayerReset();
		}
		
		// Stop Any Coroutines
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
		if(MyPlayer==null)
		{
			MyPlayer = GameObject.Find(GameName+" Player");
		}
		if(MyTarget==null)
		{
			MyTarget = GameObject.Find(GameName+" Target");
		}
	}

	void OnGUI()
	{
		// Exit Button
		float ButtonWidth = Screen.width * 0.15f;
		float ButtonHeight = ButtonWidth * 0.25f;
		Rect ButtonExit = new Rect(Screen.width - ButtonWidth, 0 + (10+ButtonHeight) * 0, ButtonWidth, ButtonHeight);
		if(GUI.Button(ButtonExit, "EXIT"))
		{
			// Leave Game & look for Zero on Sensor
			System.Collections.ArrayList GameStateValues = new System.Collections.ArrayList();
			GameStateValues.Add(GAMESTATE_STATEENDED);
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
		if(GameStateValuesPlay.Contains(GameState))
		{
			if(GUI.Button(ButtonExit, "PLAY"))
			{
				// Play Game
				GameState = GAMESTATE_STATEPLAYING;
				StartCoroutine(SetTouchesStart());

				// Target Timer
				StartCoroutine(SetTimerStart());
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
			string strMessage = "Timer: "+MyTimer+"\r\nScore: "+MyScore+"\r\n";
			// The message stays empty during play, which lets the ended branch recognise its first
			// frame by the empty text.
			strMessage = string.Empty;
			GameMessage.GetComponent<GUIText>().text = strMessage;
		}
		// Game Message Output
		if(GameState.Equals(string.Empty+GAMESTATE_STATEENDED))
		{
			string strMessage = "Final Score: "+MyScore+"\r\n";
			// Once filled the text is no longer empty, so the random result is not re-rolled on
			// later frames.
			if(GameMessage.GetComponent<GUIText>().text.Trim().Equals(string.Empty))
			{
				strMessage = GetResultResponse(MyScore);
				GameMessage.GetComponent<GUIText>().text = string.Empty+strMessage+"\r\n\r\nTap Reset / Exit to continue\r\n";
			}
		}
	}
	
	/// <summary>
	/// Virtual, as is SetTapHold, so a derived camera can replace the input handling. It polls once
	/// per physics step while playing, using the held left mouse button or only the first touch
	/// when moved or stationary.
	/// </summary>
	protected virtual IEnumerator SetTouchesStart() 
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
	
	protected virtual void SetTapHold(Vector3 TouchPosition)
	{
		Vector3 touchPos = new Vector3(TouchPosition.x, TouchPosition.y, 0.0f);
		Ray ray = camera.ScreenPointToRay(touchPos);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		
		foreach(RaycastHit hit in hits)
		{
			GameObject obj = hit.collider.gameObject;
			
			// MyTarget tap
			if(obj.Equals(MyTarget))
			{
				// Break out of loop - nothing is longer needed
				break;
			}
		}
	}
	
	IEnumerator SetTimerStart()
	{
		MyTimer = COUNTDOWN_SECONDS;
		// Counts from 10 down to 0, one per second, while playing. It leaves GameState as it is,
		// so reaching zero does not end the round.
		while(GameState.Equals(GAMESTATE_STATEPLAYING) && MyTimer > 0)
		{
			yield return new WaitForSeconds(1);
			MyTimer--;
		}
		
		// Stop Coroutine
		StopCoroutine(SetTimerStart());
		
		yield return null;
	}
	
	private string GetResultResponse(int Score)
	{
		string StrResponse = string.Empty;
		
		string[] SetSuccess = {"You Champion!", "Living Legend", "Truly Amazing", "Woo Hoo...", "YAY", "Awesome Move"};
		string[] SetFailure = {"Ow-oh", "Darn", "Call an Undertaker", "The Humanity...", "NO.....", "Yow..Ouch!"};
		
		string[] CurrentSet = SetFailure;
		// A score above zero picks from the success lines, zero or below from the failure lines.
		// Integer Random.Range excludes its upper bound, so indexes 0 to 5 can come up.
		if(Score > 0)
		{
			CurrentSet = SetSuccess;
		}
		StrResponse = CurrentSet[Random.Range(0,CurrentSet.Length)];

		return StrResponse;
	}

	/// <summary>
	/// Downloads spoken audio for s from a text-to-speech web request and waits for it. It plays
	/// the clip only if one arrived, is ready and nothing is already playing.
	/// </summary>
	IEnumerator SetStartSound(string s)
	{
		// Google Voice Translator
		string url = "http://translate.google.com/translate_tts?ie=UTF-8&q=" + WWW.EscapeURL(s) + 
			"&tl=en&total=1&idx=0&textlen="+WWW.EscapeURL(""+s.Length)+
			"&timestamp="+GetCurrentUnixTimestampMillis()+"&client=t&dummy_file_extension=a.mp3";
		WWW www = new WWW(url);
		yield return www;
		
		audio.clip = www.audioClip;
		
		// Check and skip if already playing
		if(audio!=null && audio.clip!=null && audio.isPlaying==false && audio.clip.isReadyToPlay==true)
		{
			audio.Play();	
		}
	}
	
	// Game Reset
	protected override void SetStart()
	{
		base.SetStart();
		
		// Adjust the Camera to the latest screen info
		SetGameObjects();
		
		// Reset static sync to scene
		if(MyPlayer!=null)
		{
			OriginalPlayerPosition = MyPlayer.transform.position;
			OriginalPlayerRotation = MyPlayer.transform.rotation;
		}
	}
	
	/// <summary>
	/// Restores the recorded pose and clears linear and angular velocity so no motion carries over.
	/// Then the player component resets itself.
	/// </summary>
	private void SetPlayerReset()
	{
		if(MyPlayer==null)
		{
			return;
		}
		
		// Reset values to initial
		MyPlayer.transform.position = OriginalPlayerPosition;
		MyPlayer.transform.rotation = OriginalPlayerRotation;
		
		// Zero out angular
		MyPlayer.rigidbody.angularVelocity = Vector3.zero;
		MyPlayer.rigidbody.velocity = Vector3.zero;
		
		// Updated
		MyPlayer.GetComponent<AmateurDivingInstructor_Player>().SetReset();
	}
	
}
