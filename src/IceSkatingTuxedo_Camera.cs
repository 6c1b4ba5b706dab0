/*
 * Camera script for a gyro-aimed collection game. State goes from ready to playing when PLAY
 * starts the input loop, the gyro and a 60-second timer, then to ended when the timer runs out or
 * the collection fills; RESET returns to ready. The collection is a JSON object with slots "1" to
 * "4" whose value fields start empty. One target clone at a time is spawned on the platform,
 * labelled with the next number, and SetTargetHit, which the target class calls when the player
 * collides with it, writes that label into its slot. Update keeps the camera on the player, resets
 * the round when the player falls off, and calls SetGameLoad once all four slots are filled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class IceSkatingTuxedo_Camera: IceSkatingTuxedo_Common {
	
	private const int COUNTDOWN_SECONDS=60;
	/// <summary>
	/// Static, so these and GameState and MyScore below are shared by every instance of the class.
	/// </summary>
	public static string GAMESTATE_STATEREADY="ready";
	public static string GAMESTATE_STATEPLAYING="playing";
	public static string GAMESTATE_STATEENDED="ended";
	public const string COLLECTION_ONE="1";
	public const string COLLECTION_TWO="2";
	public const string COLLECTION_THREE="3";
	public const string COLLECTION_FOUR="4";
	
	protected GameObject GameMessage{get;set;}
	private int MyTimer{get;set;}
	public static int MyScore{get;set;}
	public static string GameState{get;set;}
	protected string GameInstruction;
	protected bool FlagMouse{get;set;}
	/// <summary>
	/// Each slot key holds an object with a PROPERTY_FIELDKEY number and a PROPERTY_FIELDVALUE; an
	/// empty value means that slot is not collected yet.
	/// </summary>
	public JSONClass MyCollection{get;set;}
	private GameObject MyTarget{get;set;}
	private GameObject MyPlayer{get;set;}
	private GameObject MyPlatform{get;set;}
	// Use this for initialization
	void Start () {
		SetStart();
	}
	// Update is called once per frame
	void Update () {
		SetGameObjects();
		EvreTra_Camera.SetCameraPanning(gameObject);
		if(MyPlayer!=null)
		{
			transform.position=MyPlayer.transform.position;
			if(MyPlatform!=null)
			{
				// Dropping more than 5 units below the platform's origin resets the round.
				// SetReset moves the player back to the origin and zeroes its velocity.
				if(MyPlayer.transform.position.y<MyPlatform.transform.position.y-5)//Fallen off platform
				{
					SetReset();
				}
			}
		}
		// SetTarget runs only after the template target is found; it spawns a clone when none
		// exists.
		if(GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			if(MyTarget!=null)
			{
				SetTarget();
			}
		}
		if(!GameState.Equals(GAMESTATE_STATEPLAYING))
		{
			Input.gyro.enabled=false;
		}
		// Once completion sets the state to ended, later frames skip this block, so SetGameLoad is
		// called once per completion.
		if(!GameState.Equals(GAMESTATE_STATEENDED))
		{
			if(IsCollectionComplete())
			{
				GameState=GAMESTATE_STATEENDED;
				SetGameLoad(string.Empty+GameName,1);
			}
		}
		// Ended without completion means the timer ran out, so any leftover target clone is
		// removed.
		if(GameState.Equals(GAMESTATE_STATEENDED))
		{
			if(!IsCollectionComplete())
			{
				DestroyByPrefix(GameName+" Target(Clone)");
			}
		}
	}
	/// <summary>
	/// SetCollection clears the slots and leftover clones are destroyed. StopAllCoroutines ends the
	/// timer and input loops, so the next PLAY starts fresh ones.
	/// </summary>
	public override void SetReset()
	{
		base.SetReset();
		GameName=string.Empty+GAMEITEM_ICESKATINGTUXEDO;
		GameState=GAMESTATE_STATEREADY;
		MyScore=0;
		MyTimer=COUNTDOWN_SECONDS;
		Input.gyro.enabled=false;
		GameInstruction=string.Empty+GameName.ToUpper()+"\r\n\r\n"+
			"Requirements: "+GetGameRequirements()+"\r\n\r\n"+
			"Tap PLAY to start.\r\n"+
			"Move device around horizontally to find target.\r\n"+
			"Pan device at an angle vertically.\r\n"+
			"Then tap on display to launch.\r\n"+
			"Complete collection to advance.\r\n";
		FlagMouse=false;
		if(Input.mousePresent)
		{
			FlagMouse=true;
		}
		SetCollection();
		DestroyByPrefix(GameName+" Target(Clone)");
		if(MyPlayer!=null)
		{
			MyPlayer.transform.position=Vector3.zero;
			MyPlayer.rigidbody.velocity=Vector3.zero;
			MyPlayer.rigidbody.angularVelocity=Vector3.zero;
		}
		StopAllCoroutines();
		FlagStarted=true;
	}
	protected override void SetGameObjects()
	{
		base.SetGameObjects();
		if(GameMessage==null)
		{
			GameMessage=GameObject.Find(GameName+" Game Message");
		}
		if(MyTarget==null)
		{
			MyTarget=GameObject.Find(GameName+" Target");
		}
		if(MyPlayer==null)
		{
			MyPlayer=GameObject.Find(GameName+" Player");
		}
		if(MyPlatform==null)
		{
			MyPlatform=GameObject.Find(GameName+" Platform");
		}
	}
	void OnGUI()
	{
		float btnWidth=Screen.width*0.25f;
		float btnHeight=btnWidth*0.25f;
		// Buttons stack down the right edge: a screen 800 px wide gives 200 by 50 buttons, the
		// second at y 60.
		Rect nextBtnPosition=new Rect(Screen.width-btnWidth, 0+((10+btnHeight)*0),btnWidth, btnHeight);
		if(GUI.Button(nextBtnPosition, "EXIT"))
		{
			SetMainMenu();
		}
		nextBtnPosition=new Rect(Screen.width-btnWidth, 0+((10+btnHeight)*1),btnWidth, btnHeight);
		ArrayList MyStates=new ArrayList();
		MyStates.Add(GAMESTATE_STATEREADY);
		// PLAY and RESET share the second slot; their states never overlap, so only one of them is
		// drawn.
		if(MyStates.Contains(GameState))
		{
			if(GUI.Button(nextBtnPosition, "PLAY"))
			{
				GameState=GAMESTATE_STATEPLAYING;
				StartCoroutine(SetTouchesStart());
				// The gyro is enabled here and switched off by Update whenever the state is not
				// playing.
				Input.gyro.enabled=true;
				StartCoroutine(SetTimerStart());
			}
		}
		MyStates=new ArrayList();
		MyStates.Add(GAMESTATE_STATEPLAYING);
		MyStates.Add(GAMESTATE_STATEENDED);
		if(MyStates.Contains(GameState))
		{
			if(GUI.Button(nextBtnPosition, "RESET"))
			{
				SetReset();
			}		
		}
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			SetMainMenu();
		}
		if(GameState.Equals(string.Empty+GAMESTATE_STATEREADY))
		{
			GameMessage.GetComponent<GUIText>().text=string.Empty;
			GameMessage.GetComponent<GUIText>().text=GameInstruction;
		}
		if(GameState.Equals(string.Empty+GAMESTATE_STATEPLAYING))
		{
			GameMessage.GetComponent<GUIText>().text="Timer: "+MyTimer+
				"\r\nCollection: "+GetCollectionStatus();		
		}
		if(GameState.Equals(string.Empty+GAMESTATE_STATEENDED))
		{
			string MyMessage="Timer: "+MyTimer+"\r\nCollection: "+GetCollectionStatus()+"\r\n";
			if(IsCollectionComplete())
			{
				MyMessage+="Completed";
			}
			else
			{
				MyMessage+="Game Over";
			}
			GameMessage.GetComponent<GUIText>().text=MyMessage;	
		}
	}
	/// <summary>
	/// Polls every frame while playing. With a mouse, hold and press can both fire in the same
	/// frame. With touch, only the first touch counts: moved or stationary calls SetTapHold and
	/// began calls SetTapDown.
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
				if(Input.GetMouseButtonDown(0))
				{
					SetTapDown(Input.mousePosition);
				}
			}
			else
			{
				if(Input.touchCount>0)
				{
					ArrayList TouchPhases=new ArrayList();
					TouchPhases.Add(TouchPhase.Moved);
					TouchPhases.Add(TouchPhase.Stationary);
					foreach (Touch touch in Input.touches)
					{
						if(TouchPhases.Contains(touch.phase))
						{
							SetTapHold(touch.position);
						}				
						break;//only single touch for android
					}
					TouchPhases=new ArrayList();
					TouchPhases.Add(TouchPhase.Began);
					foreach (Touch touch in Input.touches)
					{
						if(TouchPhases.Contains(touch.phase))
						{
							SetTapDown(touch.position);
						}				
						break;//only single touch for android
					}
				}	
			}	
			yield return null;
		}
		yield return null;
	}
	protected virtual void SetTapHold(Vector3 TouchPosition)
	{
		if(!"0".Equals("1")){return;}
		Vector3 MyVector=new Vector3(TouchPosition.x,TouchPosition.y,0);
		Ray ray=camera.ScreenPointToRay(MyVector);//https://docs.unity3d.com/ScriptReference/Camera.ScreenPointToRay.html
		RaycastHit[] hits=Physics.RaycastAll(ray);//https://docs.unity3d.com/ScriptReference/RaycastHit.html
		foreach(RaycastHit hit in hits)
		{
			GameObject gameobject=hit.collider.gameObject;
			if(gameobject.name.Equals(MyTarget.name+"(Clone)"))
			{
				StartCoroutine(SetTargetHit(gameobject));							
			}
		}
	}
	void OnApplicationQuit()
	{
		Input.gyro.enabled=false;
	}
	protected void SetCameraPanning()
	{
		float FactorVelocity=1f;
		Vector3 MyVelocity=transform.position;
		MyVelocity.y=Vector3.Dot(Input.gyro.gravity,Vector3.up)*FactorVelocity;

		Vector3 MyAcceleration=Vector3.zero;	
		MyAcceleration.x=-Input.acceleration.y;
		MyAcceleration.z=Input.acceleration.x;
		transform.position=Vector3.zero;
		Quaternion orientation=Input.gyro.attitude;
		// Negating z and w converts the gyro attitude to Unity's left-handed rotation, and the
		// 90-degree turn about x makes an upright device look forward.
		transform.rotation=new Quaternion(orientation.x, orientation.y, -orientation.z, -orientation.w);
		transform.RotateAround(camera.transform.position, Vector3.right, 90f);
	}
	/// <summary>
	/// Builds a string such as " 1 _ 3 _", with a leading space, when slots 1 and 3 are collected.
	/// </summary>
	string GetCollectionStatus()
	{
		string MyCollectionStatus=string.Empty;
		if(MyCollection==null){return MyCollectionStatus;}
		string[] MyList=new string[]{COLLECTION_ONE,COLLECTION_TWO,COLLECTION_THREE,COLLECTION_FOUR};
		foreach(string Key in MyList)
		{
			string localvalue=EvreTra_Common.PROPERTY_FIELDVALUE;
			string MyValue="_";
			if(MyCollection[string.Empty+Key][string.Empty+localvalue].Value.Trim().Equals(string.Empty)){}
			else
			{
				MyValue=MyCollection[string.Empty+Key][string.Empty+localvalue].Value.Trim().ToUpper();
			}
			MyCollectionStatus+=" "+MyValue;
		}
		return MyCollectionStatus;
	}
	/// <summary>
	/// Stops at the first slot whose trimmed value is empty. MyCollection must already be built by
	/// SetReset.
	/// </summary>
	public bool IsCollectionComplete()
	{
		bool MyFlag=true;
		string[] MyList=new string[]{COLLECTION_ONE,COLLECTION_TWO,COLLECTION_THREE,COLLECTION_FOUR};
		foreach(string Key in MyList)
		{
			string MyValue=MyCollection[string.Empty+Key][string.Empty+EvreTra_Common.PROPERTY_FIELDVALUE].Value.Trim();
			if(MyValue.Equals(string.Empty))
			{
				MyFlag=false;
				break;
			}
		}
		return MyFlag;
	}
	/// <summary>
	/// Creates the four slots and numbers them 1 upward in enumeration order, with each value left
	/// empty.
	/// </summary>
	private void SetCollection()
	{
		MyCollection = (JSON.Parse("{}") as JSONClass); 
		MyCollection[COLLECTION_ONE]=new JSONClass();
		MyCollection[COLLECTION_TWO]=new JSONClass();
		MyCollection[COLLECTION_THREE]=new JSONClass();
		MyCollection[COLLECTION_FOUR]=new JSONClass();
		int MyCtr=0;
		IEnumerator MyEnum=MyCollection.GetEnumerator();
		while(MyEnum.MoveNext())
		{
			MyCtr++;
			string key = ((KeyValuePair<string, JSONNode>)MyEnum.Current).Key;
			MyCollection[string.Empty+key][string.Empty+EvreTra_Common.PROPERTY_FIELDKEY]=string.Empty+MyCtr;
			MyCollection[string.Empty+key][string.Empty+EvreTra_Common.PROPERTY_FIELDVALUE]=string.Empty;
		}
	}
	/// <summary>
	/// The score is raised first, so the next spawned label advances. The collider is disabled so
	/// the same target cannot count twice during the one-second explosion before it is destroyed. A
	/// label matching no slot key changes no slot.
	/// </summary>
	public virtual IEnumerator SetTargetHit(GameObject Target)
	{
		MyScore+=1;
		Target.GetComponent<Collider>().enabled=false;
		string TempCollection=string.Empty+Target.transform.Find("New Text").gameObject.GetComponent<TextMesh>().text;
		IEnumerator MyEnum=MyCollection.GetEnumerator();
		while(MyEnum.MoveNext())
		{
			string key = ((KeyValuePair<string, JSONNode>)MyEnum.Current).Key;
			if(key.Equals(TempCollection))
			{
				MyCollection[string.Empty+key][string.Empty+EvreTra_Common.PROPERTY_FIELDVALUE]=TempCollection;
				break;
			}
		}
		Target.transform.Find("Small explosion").gameObject.GetComponent<ParticleEmitter>().emit=true;
		yield return new WaitForSeconds(1);
		Destroy(Target);
	}
	public virtual void SetTarget()
	{
		Vector3 MyVector;
		// While a clone exists, including the second before SetTargetHit destroys it, no new
		// target is spawned.
		GameObject CloneFound=GameObject.Find(GameName+" Target(Clone)");
		if(CloneFound==null)
		{
			//Spawn on platform with randomization
			float PlatformLength=0;
			float PlatformWidth=0;
			float PlatformRandomLength=0;
			float PlatformRandomWidth=0;
			PlatformLength=MyPlatform.renderer.bounds.size.x;
			PlatformWidth=MyPlatform.renderer.bounds.size.z;
			// For a platform 10 wide and a target 1 wide, the offset is Random in [0,10] minus 5
			// minus 0.5, giving [-5.5, 4.5]. The target is placed 1 unit above the platform
			// origin.
			PlatformRandomLength=Random.Range(0f, PlatformLength)-(PlatformLength*0.5f)-(MyTarget.renderer.bounds.size.x*0.5f);
			PlatformRandomWidth=Random.Range(0f, PlatformWidth)-(PlatformWidth*0.5f)-(MyTarget.renderer.bounds.size.z*0.5f);
			MyVector=new Vector3(MyPlatform.transform.position.x+PlatformRandomLength,MyPlatform.transform.position.y+1,MyPlatform.transform.position.z+PlatformRandomWidth);
			CloneFound=Instantiate(MyTarget,MyVector,Quaternion.identity) as GameObject;
			MyVector=new Vector3(CloneFound.transform.position.x,CloneFound.transform.position.y,CloneFound.transform.position.z);
			CloneFound.transform.position=MyVector;
			string[] ArrayChars=new string[]{COLLECTION_ONE,COLLECTION_TWO,COLLECTION_THREE,COLLECTION_FOUR};
			int SelectChar=Random.Range(0,ArrayChars.Length);
			CloneFound.transform.Find("New Text").gameObject.GetComponent<TextMesh>().text=""+ArrayChars[SelectChar][0].ToString().ToUpper();
			// Label is score mod 4 plus 1: score 0 gives "1", 3 gives "4", 4 gives "1" again, so
			// slots fill in order.
			SelectChar=MyScore % ArrayChars.Length;
			CloneFound.transform.Find("New Text").gameObject.GetComponent<TextMesh>().text=""+(SelectChar+1);
			CloneFound.renderer.enabled=true;
			CloneFound.renderer.material.SetColor("_Color",new Color(Random.value,Random.value,Random.value));
		}
		else
		{
			// With the cheat flag, all four slots are filled while a clone exists, so Update sees
			// a complete collection on its next check.
			if(FlagCheat)
			{
				MyCollection[COLLECTION_ONE][string.Empty+EvreTra_Common.PROPERTY_FIELDVALUE].Value=COLLECTION_ONE;
				MyCollection[COLLECTION_TWO][string.Empty+EvreTra_Common.PROPERTY_FIELDVALUE].Value=COLLECTION_TWO;
				MyCollection[COLLECTION_THREE][string.Empty+EvreTra_Common.PROPERTY_FIELDVALUE].Value=COLLECTION_THREE;
				MyCollection[COLLECTION_FOUR][string.Empty+EvreTra_Common.PROPERTY_FIELDVALUE].Value=COLLECTION_FOUR;
			}
		}
	}
	/// <summary>
	/// Counts down once per second while playing; whether the count reaches 0 or the state changes,
	/// the state ends as ended. SetReset stops this coroutine through StopAllCoroutines.
	/// </summary>
	private IEnumerator SetTimerStart()
	{
		MyTimer=COUNTDOWN_SECONDS;
		while(GameState.Equals(GAMESTATE_STATEPLAYING) && MyTimer>0)
		{
			yield return new WaitForSeconds(1);
			MyTimer-=1;
		}
		GameState=GAMESTATE_STATEENDED;
		StopCoroutine(SetTimerStart());
		yield return null;
	}
	protected virtual void SetTapDown(Vector3 TouchPosition)
	{
		float ImpulseAccuracy=200;
		// The impulse is scaled by the frame time: 200 times 0.0167 is about 3.3 at 60 fps,
		// pushing the player along the camera's forward direction.
		float MyImpulseAccuracy=ImpulseAccuracy*Time.deltaTime;
		if(MyPlayer!=null)
		{
			MyPlayer.rigidbody.AddForce(transform.forward*MyImpulseAccuracy,ForceMode.Impulse);
		}
	}
}
