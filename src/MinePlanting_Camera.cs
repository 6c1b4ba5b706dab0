/*
 * Runs one round of the mine-planting game from the camera. The static GameState string moves from
 * ready to playing to ended, and MinePlanting_Target also writes it when a target falls or hits a
 * plant. OnGUI draws the EXIT, PLAY and RESET buttons and shows messages; PLAY starts the
 * input-polling and countdown coroutines. While playing, a press that raycasts onto the platform
 * plants one plant clone and spawns a target below the platform. Update spins the platform and
 * moves that target up, then forward.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MinePlanting_Camera : MinePlanting_Common
{
	public static string GAMESTATE_STATEREADY = "ready";
	public static string GAMESTATE_STATEPLAYING = "playing";
	public static string GAMESTATE_STATEENDED = "ended";

	/// <summary>
	/// Static, so every script instance shares one state; SetReset sets it to ready.
	/// </summary>
	public static string GameState { get; set; }
	protected GameObject GameMessage { get; set; }

	public static int MyScore { get; set; }
	protected bool FlagMouse { get; set; }

	private const int COUNTDOWN_SECONDS = 10;
	private const int SCORE_INCREMENT = 10;

	private int MyTimer { get; set; }
	protected string GameInstruction;

	private GameObject MyTarget { get; set; }
	private GameObject MyPlant { get; set; }
	private GameObject MyPlatform { get; set; }

	private void Start()
	{

		SetStart();
	}

	private void Update()
	{
		SetGameObjects();

		if (GameState.Equals(GAMESTATE_STATEPLAYING)){

			// RotateTowards turns at most 10*deltaTime degrees toward a rotation one degree ahead.
			// At 60 fps that is about 0.167 degrees a frame, or 10 degrees a second; below 10 fps
			// the one-degree target caps it.
			float singleStep = 10 * Time.deltaTime;
			Quaternion qt = MyPlatform.transform.rotation;
			qt.eulerAngles += new Vector3(0, 1, 0);
			MyPlatform.transform.rotation = Quaternion.RotateTowards(MyPlatform.transform.rotation, qt, singleStep);

			SetTargetAnimation();

		}
	}

	public override void SetReset()
	{		
		//adding common
		base.SetReset();

		GameState = GAMESTATE_STATEREADY;
		MyScore = 0;
		MyTimer = COUNTDOWN_SECONDS;

		GameInstruction = string.Empty + 
			GameName.ToUpper() + "\r\n\r\n" + 
			"Requirements: " + GetGameRequirements() + 
			"\r\n\r\nTap PLAY to start." + 
			"\r\nTap on Platform to plant traps.\r\n";

		FlagMouse = false;
		if (Input.mousePresent){
			FlagMouse = true;
		}

		// Clearing clones and stopping coroutines ends the old round's timer and input loops
		// before a new PLAY starts fresh ones.
		DestroyByPrefix(GameName + " Target(Clone)");
		DestroyByPrefix(GameName + " Plant(Clone)");

		StopAllCoroutines();

		FlagStarted = true;
	}

	protected override void SetGameObjects()
	{
		//base first
		base.SetGameObjects();

		if (GameMessage == null){
			GameMessage = GameObject.Find(GameName + " Game Message");
		}

		if (MyPlant == null){
			MyPlant = GameObject.Find(GameName + " Plant");
		}

		if (MyTarget == null){
			MyTarget = GameObject.Find(GameName + " Target");
		}

		if (MyPlatform == null){
			MyPlatform = GameObject.Find(GameName + " Platform");
		}

	}

	private void OnGUI()
	{
		//exit
		float w = 0.15f * Screen.width;
		// Buttons are stacked from the top-right corner. With a screen 1000 pixels wide, w is 150
		// and h is 37.5, so the second row starts at y = 47.5.
		float h = 0.25f * w;
		Rect r = new Rect(Screen.width - w,
						  0 + (10 + h) * 0,
		                  w, h);
		if (GUI.Button(r, "EXIT")) {

			ArrayList GameStates = new ArrayList();
			GameStates.Add(GAMESTATE_STATEENDED);
			
			// Only in the ended state does EXIT call SetGameLoad with the game name; in other
			// states it goes to the main menu.
			if (GameStates.Contains(GameState)){
				
				SetGameLoad(string.Empty + GameName, 0.0f);
				return;
				
			} else {
				
				SetMainMenu();
				
			}
		}

		//play
		r = new Rect(Screen.width - w,
		             0 + (10 + h) * 1,
		             w, h);	
		ArrayList StateReady = new ArrayList();
		StateReady.Add(GAMESTATE_STATEREADY);
		// PLAY and RESET share the same rectangle, and the state decides which one is drawn,
		// because ready is never in the playing/ended list.
		if (StateReady.Contains(GameState)){
			if (GUI.Button(r, "PLAY")) {
				GameState = GAMESTATE_STATEPLAYING;

				StartCoroutine(SetTouchesStart());
				StartCoroutine(SetTimerStart());
			}
		}

		//reset
		ArrayList StatePlayingEnded = new ArrayList();
		StatePlayingEnded.Add(GAMESTATE_STATEPLAYING);
		StatePlayingEnded.Add(GAMESTATE_STATEENDED);
		if (StatePlayingEnded.Contains(GameState)){
			if (GUI.Button(r, "RESET")) {
				SetReset();
			}
		}

		//key event
		if (Input.GetKeyDown(KeyCode.Escape)){
			SetMainMenu();
		}

		//set messages
		if (GameState.Equals(string.Empty + GAMESTATE_STATEREADY)){
			GameMessage.GetComponent<GUIText>().text = string.Empty; 
			GameMessage.GetComponent<GUIText>().text = GameInstruction; 
		} 
		
		if (GameState.Equals(string.Empty + GAMESTATE_STATEPLAYING)){
			string strMessage = "Timer: " + MyTimer + 
								"\r\nScore: " + MyScore + "\r\n";
			strMessage = string.Empty;
				GameMessage.GetComponent<GUIText>().text = strMessage; 
		}

		if (GameState.Equals(string.Empty + GAMESTATE_STATEENDED)){
			//set result
			string strMessage = "Final Score: " + MyScore;
			strMessage = "Tap RESET / EXIT to continue.";
			GameMessage.GetComponent<GUIText>().text = strMessage; 
		} 
	}

	protected virtual IEnumerator SetTouchesStart()
	{
		ArrayList TouchPhases;

		// Polls once per fixed update until the state leaves playing. Holding the button keeps
		// calling SetTapHold, but SetTapHold plants only when no plant clone exists.
		while (GameState.Equals(GAMESTATE_STATEPLAYING)) {
			if (FlagMouse){
				if (Input.GetMouseButton(0)){
					SetTapHold(Input.mousePosition);
				}
			} else {
				if (Input.touchCount > 0) {
					TouchPhases = new ArrayList();
					TouchPhases.Add(TouchPhase.Moved);
					TouchPhases.Add(TouchPhase.Stationary);
					
					// The unconditional break means only the first touch is examined. A touch in
					// its Began phase is skipped and is picked up on a later frame once it is
					// Moved or Stationary.
					foreach (Touch touch in Input.touches){
						if (TouchPhases.Contains(touch.phase)){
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
	
	protected virtual void SetTapHold(Vector3 TouchPosition)
	{
		Vector3 hitPosition = new Vector3(TouchPosition.x, TouchPosition.y, 0);
		
		// RaycastAll reports every collider along the ray, so the platform is found even behind
		// other objects.
		Ray ray = camera.ScreenPointToRay(hitPosition);
		RaycastHit[] hits;
		hits = Physics.RaycastAll(ray);
		foreach (RaycastHit Hit in hits){
			
			GameObject go = Hit.collider.gameObject;

			if (go.Equals(MyPlatform)){

				// The check for an existing clone limits the scene to one plant, and so to one
				// target spawned per plant.
				if (GameObject.Find(MyPlant.name + "(Clone)") == null){

					hitPosition = Hit.point;
					GameObject tempObject = Instantiate(MyPlant, hitPosition, MyPlant.transform.rotation) as GameObject;
					//random color
					tempObject.renderer.material.SetColor("_Color", new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value));
					//parenting
					tempObject.transform.parent =  MyPlatform.transform;
					StartCoroutine(SetTargetStart());
					
				}
			}
		}
	}

	private IEnumerator SetTimerStart()
	{
		MyTimer = COUNTDOWN_SECONDS;
		while (GameState.Equals(GAMESTATE_STATEPLAYING) && MyTimer > 0)
		{	
			yield return new WaitForSeconds(1);
			MyTimer--;
		}

		StopCoroutine(SetTimerStart());
		yield return null;
	}

	private IEnumerator SetTargetStart()
	{
		// The target starts 0.5 units below the platform at one tenth scale, and
		// SetTargetAnimation raises it to the surface.
		Vector3 pos = new Vector3(MyPlatform.transform.position.x, MyPlatform.transform.position.y - 0.5f, MyPlatform.transform.position.z);
		GameObject clone = Instantiate(MyTarget, pos, Quaternion.identity) as GameObject;
		clone.transform.localScale = 0.1f * Vector3.one;
		
		//load runtime asset to animator
		clone.GetComponent<Animator>().runtimeAnimatorController = Resources.Load(string.Empty + MyTarget.name) as RuntimeAnimatorController;
		clone.GetComponent<Animator>().Play("walking");

		yield return null;
	}

	private void SetTargetAnimation()
	{
		if (MyTarget != null){
			// Only the first clone that Find returns is moved.
			GameObject mc = GameObject.Find(MyTarget.name + "(Clone)");
			if (mc != null){

				Vector3 offset;
				float singleStep = 1.0f * Time.deltaTime;

				//rise to the platform level
				offset = new Vector3(mc.transform.position.x, MyPlatform.transform.position.y + 0.1f, mc.transform.position.z);
				// The clone rises at 1 unit per second toward 0.1 above the platform's height.
				mc.transform.position = Vector3.MoveTowards(mc.transform.position, offset, singleStep);

				//move a bit forward
				if (mc.transform.position.y >= MyPlatform.transform.position.y + 0.1f){
					
					// Once the clone reaches that height, physics takes over and the clone drifts
					// forward at 0.5 units per second.
					mc.rigidbody.useGravity = true;
					mc.rigidbody.isKinematic = false;

					singleStep = 0.5f * Time.deltaTime;
					offset = mc.transform.position + mc.transform.forward;
					mc.transform.position = Vector3.MoveTowards(mc.transform.position, offset, singleStep);
				}

				// With FlagCheat set, the random repositioning below is skipped.
				if (FlagCheat){
					return;
				}

				//hit surface
				if (Mathf.Abs(mc.transform.position.y - MyPlatform.transform.position.y) <= 0.01f && mc.rigidbody.useGravity == false){

					singleStep = 1.0f * Time.deltaTime;
					Quaternion qt;

					//look randomly
					qt = new Quaternion();
					qt.eulerAngles = new Vector3(0, UnityEngine.Random.Range(0f, 359f), 0);
					mc.transform.rotation = Quaternion.RotateTowards(mc.transform.rotation, qt, singleStep);
					mc.transform.rotation = qt;

					//move randomly			
					offset = mc.transform.forward * UnityEngine.Random.Range(0f, MyPlatform.GetComponent<CapsuleCollider>().radius);
					mc.transform.position = offset;

					singleStep = 1.0f * Time.deltaTime;
					qt = new Quaternion();
					qt.eulerAngles = new Vector3(0, UnityEngine.Random.Range(0f, 359f), 0);
					mc.transform.rotation = Quaternion.RotateTowards(mc.transform.rotation, qt, singleStep);
					mc.transform.rotation = qt;


				}
			}
		}
	}

}
