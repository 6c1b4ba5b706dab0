/*
 * Runs a sixty-second serving game around a four-sided booth, driven by the static GameState
 * string, which moves from ready to playing to ended. SetReset rebuilds the scene: it looks up
 * template objects by name through SetGameObjects, destroys earlier clones, builds the four booth
 * sides and colours the ingredient and serving templates. Pressing PLAY in OnGUI starts two
 * coroutines, one polling mouse or touch input and one counting down, and both stop looping once
 * the state leaves playing. While playing, Update spawns a customer target with a random serving
 * whenever none exists, and taps copy ingredients that fall when released.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class YesYouAre_Camera : YesYouAre_Common 
{
	/// <summary>
	/// Length of one round in seconds, counted down one step per second by SetTimerStart.
	/// </summary>
	private const int COUNTDOWN_SECONDS = 60;

	/// <summary>
	/// Side keys used for naming the booth sides, as in "&lt;booth side name&gt; North", and as
	/// keys in MyCollection.
	/// </summary>
	public const string COLLECTION_NORTH = "north";
	public const string COLLECTION_SOUTH = "south";
	public const string COLLECTION_WEST = "west";
	public const string COLLECTION_EAST = "east";

	/// <summary>
	/// Serving keys; FirstCharToUpper turns them into the suffix of the serving template names,
	/// such as "Food".
	/// </summary>
	public const string SERVING_DRINK = "drink";
	public const string SERVING_FOOD = "food";
	
	public static string GAMESTATE_STATEREADY = "ready";
	public static string GAMESTATE_STATEPLAYING = "playing";
	public static string GAMESTATE_STATEENDED = "ended";
	
	/// <summary>
	/// Static, so every instance reads and writes the same state; SetReset must run before Update
	/// or OnGUI compare it, since they call Equals on it.
	/// </summary>
	public static string GameState { get; set; }
	protected GameObject GameMessage { get; set; }
	
	public static int MyScore { get; set; }
	protected string GameInstruction;
	
	protected bool FlagMouse { get; set; }
	
	private int MyTimer { get; set; }
	private GameObject MyTarget { get; set; }
	/// <summary>
	/// JSON object rebuilt by SetBoothSides with one empty entry per side key.
	/// </summary>
	private JSONClass MyCollection { get; set; }
	private GameObject MyBoothSide { get; set; }
	/// <summary>
	/// MyIngredient, MyHolderIngredient and MyServing are template objects found by name; their
	/// names serve as prefixes for finding the concrete ingredients and servings.
	/// </summary>
	private GameObject MyIngredient { get; set; }
	private GameObject MyHolderIngredient { get; set; }
	private GameObject MyServing { get; set; }
	
	// Use this for initialization
	private void Start() 
	{
		SetStart();
	}
	
	// Update is called once per frame
	private void Update() 
	{
		SetGameObjects();
		EvreTra_Camera.SetCameraPanning(gameObject);
		// The gyro is switched on only by the PLAY button, so any other state forces it off every
		// frame.
		if(!GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			Input.gyro.enabled = false;
		}
		if(GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			SetTargets();
			// Holding the timer at 1 makes the countdown reach 0 on its next one-second tick,
			// ending the round.
			if(FlagCheat == true)
			{
				MyTimer = 1;
			}
		}
	}

	public override void SetReset()
	{
		// The base reset runs first because YesYouAre_Common.SetReset sets GameName there, and the
		// instruction text and every name lookup below depend on it.
		base.SetReset();
		GameState = GAMESTATE_STATEREADY;
		MyScore = 0;
		MyTimer = COUNTDOWN_SECONDS;
		GameInstruction = string.Empty + GameName.ToUpper() + "\r\n\r\nRequirements: " + GetGameRequirements() + 
			"\r\n\r\nTap PLAY to start.\r\nServe customers food/drink with correct ingredients.\r\n" + 
			"Food = Bread + Sausage + Sauce\r\nDrink = Water + Lemon + Sugar\r\n";
		FlagMouse = false;
		// Chooses mouse polling over touch polling in SetTouchesStart for the whole round.
		if(Input.mousePresent == true)
		{
			FlagMouse = true;
		}
		SetGameObjects();
		DestroyByPrefix(MyTarget.name + "(Clone)");
		// Sweeps every object whose name still carries the "(Clone)" suffix, such as dropped
		// ingredients and servings.
		foreach(GameObject item in FindObjectsOfType(typeof(GameObject)) as GameObject[])
		{
			if(item.name.EndsWith("(Clone)") == true)
			{
				Destroy(item);
			}
		}
		string[] COLLECTIONSARRAY =
		{
			COLLECTION_NORTH,
			COLLECTION_SOUTH,
			COLLECTION_WEST,
			COLLECTION_EAST
		};
		// Booth sides are renamed after instantiation, so they lose the "(Clone)" suffix and are
		// passed to DestroyByPrefix by their side names instead.
		foreach(string item in COLLECTIONSARRAY)
		{
			DestroyByPrefix(MyBoothSide.name + " " + FirstCharToUpper(item));
		}
		Input.gyro.enabled = false;
		SetBoothSides();
		SetIngredients();
		SetServings();
		// Stops the timer and input coroutines of a round in progress so a new round starts from a
		// clean countdown.
		StopAllCoroutines();
		FlagStarted = true;
	}
	
	/// <summary>
	/// Each lookup runs only while its field is null, so the per-frame call from Update costs a
	/// search only until the object is found.
	/// </summary>
	protected override void SetGameObjects()
	{
		base.SetGameObjects();
		if(GameMessage == null)
		{
			GameMessage = GameObject.Find(GameName + " Game Message");
		}
		if(MyTarget == null)
		{
			MyTarget = GameObject.Find(GameName + " Target");
		}
		if(MyBoothSide == null)
		{
			MyBoothSide = GameObject.Find(GameName + " Booth Side");
		}
		if(MyIngredient == null)
		{
			MyIngredient = GameObject.Find(GameName + " Ingredient");
		}
		if(MyHolderIngredient == null)
		{
			MyHolderIngredient = GameObject.Find(GameName + " Holder Ingredient");
		}
		if(MyServing == null)
		{
			MyServing = GameObject.Find(GameName + " Serving");
		}
	}
	
	private void OnGUI()
	{
		ArrayList GameStates;
		
		// Buttons sit on the right edge, sized from screen width; at 1280 pixels wide each is 192
		// by 48, and the second row starts at 10 + 48 = 58.
		float btnWidth = Screen.width * 0.15f;
		float btnHeight = btnWidth * 0.25f;

		Rect rectButtonExit = new Rect(Screen.width - btnWidth, 0.0f + (10.0f + btnHeight) * 0, btnWidth, btnHeight);
		if(GUI.Button(rectButtonExit, "EXIT"))
		{
			GameStates = new ArrayList();
			GameStates.Add(GAMESTATE_STATEENDED);
			// After a finished round EXIT reloads this game through SetGameLoad; in any other
			// state it returns to the main menu.
			if(GameStates.Contains(GameState))
			{
				SetGameLoad(string.Empty + GameName, 0.0f);
				return;
			}
			else
			{
				SetMainMenu();
			}
		}
		Rect rectButtonPlay = new Rect(Screen.width - btnWidth, 0.0f + (10.0f + btnHeight) * 1, btnWidth, btnHeight);
		GameStates = new ArrayList();
		GameStates.Add(GAMESTATE_STATEREADY);
		// PLAY and RESET share one rectangle, and the state decides which is drawn: PLAY only in
		// ready, RESET in playing or ended.
		if(GameStates.Contains(GameState))
		{
			if(GUI.Button(rectButtonPlay, "PLAY"))
			{
				GameState = GAMESTATE_STATEPLAYING;
				// Both coroutines loop only while the state is playing, so they must start after
				// the state changes.
				StartCoroutine(SetTouchesStart());
				StartCoroutine(SetTimerStart());
				Input.gyro.enabled = true;
			}
		}
		GameStates = new ArrayList();
		GameStates.Add(GAMESTATE_STATEPLAYING);
		GameStates.Add(GAMESTATE_STATEENDED);
		if(GameStates.Contains(GameState))
		{
			if(GUI.Button(rectButtonPlay, "RESET"))
			{
				SetReset();
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SetMainMenu();
		}
		// The message area shows the instructions while ready, timer and score while playing, and
		// the final score once ended.
		if(GameState.Equals(string.Empty + GAMESTATE_STATEREADY))
		{
			GameMessage.GetComponent<GUIText>().text = string.Empty;
			GameMessage.GetComponent<GUIText>().text = GameInstruction;
		}
		if(GameState.Equals(string.Empty + GAMESTATE_STATEPLAYING))
		{
			string strMessage = "Timer: " + MyTimer + "\r\nScore: " + MyScore + "\r\n";
			GameMessage.GetComponent<GUIText>().text = strMessage;
		}
		if(GameState.Equals(string.Empty + GAMESTATE_STATEENDED))
		{
			string strMessage = "Final Score: " + MyScore + "\r\n";
			strMessage += "Tap RESET / EXIT to continue.";
			GameMessage.GetComponent<GUIText>().text = strMessage;
		}
	}
	
	/// <summary>
	/// Polls input once per frame for as long as the state stays playing, then ends on its
	/// own.
	/// </summary>
	protected virtual IEnumerator SetTouchesStart()
	{
		// The loop ends by itself when the state leaves playing, for example when SetTimerStart
		// sets it to ended.
		while(GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			if(FlagMouse == true)
			{
				if(Input.GetMouseButton(0) == true)
				{
					SetTapHold(Input.mousePosition);
				}
				// GetMouseButton is true on every frame the button is down, while GetMouseButtonUp
				// is true only on the release frame, so a drag ends in one SetTapUp.
				if(Input.GetMouseButtonUp(0) == true)
				{
					SetTapUp(Input.mousePosition);
				}
			}
			else 
			{
				if(Input.touchCount > 0)
				{
					ArrayList TouchPhases = new ArrayList();
					TouchPhases.Add(TouchPhase.Moved);
					TouchPhases.Add(TouchPhase.Stationary);
					// The break leaves each loop after its first touch, so only the first touch in
					// Input.touches is examined for holding and for release.
					foreach(Touch touch in Input.touches)
					{
						if(TouchPhases.Contains(touch.phase) == true)
						{
							SetTapHold(touch.position);
						}
						break;
					}
					TouchPhases = new ArrayList();
					TouchPhases.Add(TouchPhase.Ended);
					foreach(Touch touch in Input.touches)
					{
						if(TouchPhases.Contains(touch.phase) == true)
						{
							SetTapUp(touch.position);
						}
						break;
					}
				}
			}
			yield return null;
		}
		yield return null;
	}
	
	/// <summary>
	/// Casts a ray through the screen point; on hitting an ingredient, it copies that ingredient
	/// into the holder if the holder is empty, otherwise it drags the held copy to the hit point.
	/// </summary>
	protected virtual void SetTapHold(Vector3 TouchPosition)
	{
		Vector3 newPosition = new Vector3(TouchPosition.x, TouchPosition.y, 0);
		Ray ray = camera.ScreenPointToRay(newPosition);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		GameObject objMyCollider;
		GameObject objTemp;
		Vector3 tmpVector3;
		foreach(RaycastHit hit in hits)
		{
			objMyCollider = hit.collider.gameObject;
			if(objMyCollider.name.StartsWith(MyIngredient.name + " ") == true)
			{
				if(IsHolderHolding() == false)
				{
					// Only template ingredients are copied; a hit on an earlier copy, whose name
					// ends in "(Clone)", spawns nothing.
					if(objMyCollider.name.EndsWith("(Clone)") == false)
					{
						objTemp = Instantiate(objMyCollider, hit.point, objMyCollider.transform.rotation) as GameObject;
						objTemp.transform.parent = MyHolderIngredient.transform;
					}
				}
				else 
				{
					// The held ingredient is the holder's first child; after moving it to the hit
					// point its local z is zeroed, keeping it on the holder's plane.
					objTemp = MyHolderIngredient.transform.GetChild(0).gameObject;
					tmpVector3 = hit.point;
					objTemp.transform.position = tmpVector3;
					tmpVector3 = objTemp.transform.localPosition;
					tmpVector3 = new Vector3(tmpVector3.x, tmpVector3.y, 0f);
					objTemp.transform.localPosition = tmpVector3;
				}
			}
		}
	}
	
	private IEnumerator SetTimerStart()
	{
		MyTimer = COUNTDOWN_SECONDS;
		// Each pass waits one second and then decrements, so 60 passes take about 60 seconds;
		// leaving the playing state ends the loop early.
		while(GameState == GAMESTATE_STATEPLAYING && MyTimer > 0)
		{
			yield return new WaitForSeconds(1.0f);
			MyTimer--;
		}
		// Reached both on timeout and after an early exit, so the state always becomes ended when
		// this loop finishes.
		GameState = GAMESTATE_STATEENDED;
		StopCoroutine(SetTimerStart());
		yield return null;
	}
	
	private void SetTargets()
	{
		// Only one target exists at a time; a new one appears only after the current clone has
		// been removed.
		GameObject objTarget = GameObject.Find(MyTarget.name + "(Clone)");
		if(objTarget != null)
		{
			return;
		}
		string strRandomSide = string.Empty;
		string[] COLLECTIONSARRAY =
		{
			COLLECTION_NORTH,
			COLLECTION_SOUTH,
			COLLECTION_WEST,
			COLLECTION_EAST
		};
		// The integer overload of Random.Range excludes its upper bound, so indices 0 to 3 pick
		// one of the four sides evenly.
		strRandomSide = COLLECTIONSARRAY[Random.Range(0, COLLECTIONSARRAY.Length)];
		GameObject objBoothSide = GameObject.Find(MyBoothSide.name + " " + FirstCharToUpper(strRandomSide));
		Vector3 tmpVector3 = objBoothSide.transform.Find(GameName + " Target Marker").position;
		objTarget = Instantiate(MyTarget, tmpVector3, Quaternion.identity) as GameObject;
		tmpVector3 = new Vector3(0f, 0f, 0f);
		objTarget.transform.localEulerAngles = tmpVector3;
		tmpVector3 = this.transform.position;
		// Looking at a point at the target's own height turns it only about the vertical axis
		// toward this camera.
		tmpVector3 = new Vector3(tmpVector3.x, objTarget.transform.position.y, tmpVector3.z);
		objTarget.transform.LookAt(tmpVector3);
		objTarget.transform.localScale *= 4.0f;
		objTarget.transform.parent = objBoothSide.transform.Find(GameName + " Target Marker");
		
		string strRandomServing = string.Empty;
		string[] SERVINGSARRAY =
		{
			SERVING_DRINK,
			SERVING_FOOD
		};
		strRandomServing = SERVINGSARRAY[Random.Range(0, SERVINGSARRAY.Length)];
		// The serving is a copy of a template, placed at the origin of the target's "Quad" child.
		GameObject objServing = Instantiate(GameObject.Find(MyServing.name + " " + FirstCharToUpper(strRandomServing))) as GameObject;
		objServing.transform.parent = objTarget.transform.Find("Quad");
		objServing.transform.localPosition = Vector3.zero;
		
		tmpVector3 = this.transform.position;
		tmpVector3 = new Vector3(tmpVector3.x, objServing.transform.position.y, tmpVector3.z);
		objServing.transform.LookAt(tmpVector3);
		tmpVector3 = objServing.transform.localEulerAngles;
		// After facing the camera the serving is turned a further 180 degrees about y.
		tmpVector3 = tmpVector3 + new Vector3(0f, 180f, 0f);
		objServing.transform.localEulerAngles = tmpVector3;
	}
	
	private void SetBoothSides()
	{
		MyCollection = JSONNode.Parse("{}") as JSONClass;
		foreach(GameObject item in FindObjectsOfType(typeof(GameObject)) as GameObject[])
		{
			// Only objects still ending in "(Clone)" match here; sides renamed below do not keep
			// that suffix.
			if(item.name.StartsWith(MyBoothSide.name + " ") == true && item.name.EndsWith("(Clone)") == true)
			{
				Destroy(item);
			}
		}
		string[] COLLECTIONSARRAY =
		{
			COLLECTION_NORTH,
			COLLECTION_SOUTH,
			COLLECTION_WEST,
			COLLECTION_EAST
		};
		foreach(string item in COLLECTIONSARRAY)
		{
			// Each side key gets an empty JSON object in MyCollection.
			MyCollection[string.Empty + item] = new JSONClass();
			GameObject objBoothSide = Instantiate(MyBoothSide) as GameObject;
			// Renaming drops the "(Clone)" suffix, so later lookups in SetTargets and SetReset
			// find each side by its side name.
			objBoothSide.name = MyBoothSide.name + " " + FirstCharToUpper(item);
			objBoothSide.transform.parent = GameObject.Find(GameName + " Booth Floor Foundation").transform;
			Vector3 tmpVector3 = new Vector3(1f, 5f, 0.1f);
			objBoothSide.transform.localScale = tmpVector3;
			objBoothSide.renderer.enabled = true;
			objBoothSide.GetComponent<BoxCollider>().enabled = true;
			objBoothSide.transform.Find(MyBoothSide.name + " Top").gameObject.SetActive(true);
			// North and south sit at z plus or minus 0.5, west and east at x minus or plus 0.5,
			// with yaw 0, 180, -90 and 90 degrees.
			if(item.Equals(COLLECTION_NORTH) == true)
			{
				tmpVector3 = new Vector3(0f, 2.5f, 0.5f);
				objBoothSide.transform.localPosition = tmpVector3;
				tmpVector3 = new Vector3(0f, 0f, 0f);
				objBoothSide.transform.eulerAngles = tmpVector3;
			}
			if(item.Equals(COLLECTION_WEST) == true)
			{
				tmpVector3 = new Vector3(-0.5f, 2.5f, 0f);
				objBoothSide.transform.localPosition = tmpVector3;
				tmpVector3 = new Vector3(0f, -90f, 0f);
				objBoothSide.transform.eulerAngles = tmpVector3;
			}
			if(item.Equals(COLLECTION_SOUTH) == true)
			{
				tmpVector3 = new Vector3(0f, 2.5f, -0.5f);
				objBoothSide.transform.localPosition = tmpVector3;
				tmpVector3 = new Vector3(0f, 180f, 0f);
				objBoothSide.transform.eulerAngles = tmpVector3;
			}
			if(item.Equals(COLLECTION_EAST) == true)
			{
				tmpVector3 = new Vector3(0.5f, 2.5f, 0f);
				objBoothSide.transform.localPosition = tmpVector3;
				tmpVector3 = new Vector3(0f, 90f, 0f);
				objBoothSide.transform.eulerAngles = tmpVector3;
			}
		}
	}
	
	
	/// <summary>
	/// Colours the ingredient templates found by name; copies made in SetTapHold are instantiated
	/// from these templates.
	/// </summary>
	private void SetIngredients()
	{
		GameObject objingredient = GameObject.Find(MyIngredient.name + " Sausage");
		objingredient.renderer.material.SetColor("_Color", Color.red);
		foreach(Transform tmpTransform in objingredient.transform)
		{
			if(tmpTransform.gameObject.name.Equals("Sphere") == true)
			{
				tmpTransform.gameObject.renderer.material.SetColor("_Color", Color.red);
			}
		}
		Color tmpColor = Color.yellow;
		// The orange used for bread is RGB 255, 180, 0 on a 0 to 1 scale.
		tmpColor = new Color(1f, (180f / 255f), 0f);
		objingredient = GameObject.Find(MyIngredient.name + " Bread");
		objingredient.renderer.material.SetColor("_Color", tmpColor);
		objingredient = GameObject.Find(MyIngredient.name + " Sauce");
		objingredient.renderer.material.SetColor("_Color", Color.green);
		objingredient = GameObject.Find(MyIngredient.name + " Water");
		objingredient = GameObject.Find(MyIngredient.name + " Sugar");
		objingredient.renderer.material.SetColor("_Color", Color.white);
		objingredient = GameObject.Find(MyIngredient.name + " Lemon");
		objingredient.renderer.material.SetColor("_Color", Color.yellow);
		objingredient.transform.Find("Capsule").gameObject.renderer.material.SetColor("_Color", Color.yellow);
	}
	
	/// <summary>
	/// The holder counts as holding whenever it has at least one child, which SetTapHold adds and
	/// SetTapUp removes.
	/// </summary>
	public bool IsHolderHolding()
	{
		bool booReturn = false;
		
		if(MyHolderIngredient.transform.childCount > 0)
		{
			booReturn = true;
		}
		return booReturn;
	}
	
	/// <summary>
	/// On release over an ingredient, detaches the held copy and makes it a non-kinematic rigidbody
	/// with gravity so it falls, which also empties the holder.
	/// </summary>
	protected virtual void SetTapUp(Vector3 TouchPosition)
	{
		Vector3 newPosition = new Vector3(TouchPosition.x, TouchPosition.y, 0);
		Ray ray = camera.ScreenPointToRay(newPosition);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		GameObject objMyCollider;
		GameObject objTemp;
		foreach(RaycastHit hit in hits)
		{
			objMyCollider = hit.collider.gameObject;
			if(objMyCollider.name.StartsWith(MyIngredient.name + " ") == true && IsHolderHolding() == true)
			{
				objTemp = MyHolderIngredient.transform.GetChild(0).gameObject;
				objTemp.transform.parent = null;
				objTemp.rigidbody.useGravity = true;
				objTemp.rigidbody.isKinematic = false;
			}
		}
	}
	
	/// <summary>
	/// Food is red with a red sphere child and an orange capsule child; drink is yellow.
	/// </summary>
	private void SetServings()
	{
		GameObject objServing = GameObject.Find(MyServing.name + " " + FirstCharToUpper(SERVING_FOOD));
		objServing.renderer.material.SetColor("_Color", Color.red);
		foreach(Transform tmpTransform in objServing.transform)
		{
			if(tmpTransform.gameObject.name.Equals("Sphere") == true)
			{
				tmpTransform.gameObject.renderer.material.SetColor("_Color", Color.red);
			}
			if(tmpTransform.gameObject.name.Equals("Capsule") == true)
			{
				Color tmpColor = new Color(1f, (180f / 255f), 0f);
				tmpTransform.gameObject.renderer.material.SetColor("_Color", tmpColor);
			}
		}
		objServing = GameObject.Find(MyServing.name + " " + FirstCharToUpper(SERVING_DRINK));
		objServing.renderer.material.SetColor("_Color", Color.yellow);
	}
}
