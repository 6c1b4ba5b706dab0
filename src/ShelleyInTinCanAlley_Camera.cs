/*
 * Runs the main can-knocking round. PLAY stacks six cans on the platform and starts a coroutine
 * that turns each held tap on the glass into a thrown ball. OnGUI watches the throw: once a ball
 * has been launched and no ball clone remains, it scores the tilted cans, checks whether every can
 * moved, and schedules either the Guess scene or a reload of this game. GameState and MyScore are
 * static, so every instance of this class and its subclasses, including the Guess camera, shares
 * them. The play objects are looked up by names built from GameName while they are still null, so
 * SetReset must set GameName first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShelleyInTinCanAlley_Camera : ShelleyInTinCanAlley_Common {
  /// <summary>
  /// The states run ready, then playing, then ended. PLAY moves ready to playing, a finished throw
  /// or a cheat moves playing to ended, and SetReset returns to ready.
  /// </summary>
  public static string GAMESTATE_STATEREADY = "ready";
  public static string GAMESTATE_STATEPLAYING = "playing";
  public static string GAMESTATE_STATEENDED = "ended";
  public static string GameState { get; set; }
  protected GameObject GameMessage { get; set; }
  public static int MyScore { get; set; }
  protected string GameInstruction;
  protected bool FlagMouse { get; set; }

  //Play objects
  protected GameObject MyTarget { get; set; }
  GameObject MyPlatform { get; set; }
  GameObject MyGlass { get; set; }
  GameObject MyProjectile { get; set; }
  bool IsLaunched { get; set; }
  bool IsLaunching { get; set; }

  void Start() {
    SetStart();
  }

  void Update() {
    SetGameObjects();
    // FlagCheat comes from the base class, and this check only ends a round that is in play.
    if(GameState.Equals(GAMESTATE_STATEPLAYING) && FlagCheat) {
      GameState = GAMESTATE_STATEENDED;
      GameMessage.GetComponent<GUIText>().text = "Cheated\r\n";
      SetGameLoad("" + GAMEITEM_SHELLEYINTINCANALLEY, 1F);
    }
  }

  //Methods
  public override void SetReset() {
    base.SetReset();
    GameName = "" + GAMEITEM_SHELLEYINTINCANALLEY;
    GameState = GAMESTATE_STATEREADY;
    MyScore = 0;
    GameInstruction = "" + GameName.ToUpper() + "\r\n\r\nRequirements: " + GetGameRequirements() + "\r\n\r\nTap PLAY to start.\r\nTap to hit cans.\r\nGet a strike to advance.\r\n";
    IsLaunched = false;
    IsLaunching = false;
    FlagMouse = false;
    // Mouse polling replaces touch polling on any device that reports a mouse.
    if (Input.mousePresent) {
      FlagMouse = true;
    }
    // This removes the stacked cans from the last round. Ball clones are not destroyed here.
    DestroyByPrefix(GameName + " Target(Clone)");
    // This stops the polling loop and any pending scene change left from the last round.
    StopAllCoroutines();
    FlagStarted = true;
  }

  protected override void SetGameObjects() {
    base.SetGameObjects();
    if(GameMessage == null) {
      GameMessage = GameObject.Find(GameName + " Game Message");
    }
    if(MyTarget == null) {
      MyTarget = GameObject.Find(GameName + " Target");
    }
    if(MyPlatform == null) {
      MyPlatform = GameObject.Find(GameName + " Platform");
    }
    if(MyGlass == null) {
      MyGlass = GameObject.Find(GameName + " Glass");
    }
    if(MyProjectile == null) {
      MyProjectile = GameObject.Find(GameName + " Ball");
    }
  }

  void OnGUI() {
    float ButtonWidth = Screen.width * 0.15F;
    float ButtonHeight = ButtonWidth * 0.25F;
    Rect NextPos = new Rect(Screen.width - ButtonWidth, 0 + (ButtonHeight + 10) * 0, ButtonWidth, ButtonHeight);
    if(GUI.Button(NextPos, "EXIT")) {
      SetMainMenu();
    }

    // PLAY and RESET share this slot. The states listed for each never overlap, so only one of the
    // two buttons shows at a time.
    NextPos = new Rect(Screen.width - ButtonWidth, 0 + (ButtonHeight + 10) * 1, ButtonWidth, ButtonHeight);
    ArrayList GameStates = new ArrayList();
    GameStates.Add(GAMESTATE_STATEREADY);
    if(GameStates.Contains(GameState)) {
      if(GUI.Button(NextPos, "PLAY")) {
        // The state must be playing before the coroutine starts, because otherwise its loop exits
        // at once.
        GameState = GAMESTATE_STATEPLAYING;
        SetTargets();
        StartCoroutine(SetTouchesStart());
      }
    }
    GameStates = new ArrayList();
    GameStates.Add(GAMESTATE_STATEPLAYING);
    GameStates.Add(GAMESTATE_STATEENDED);
    if(GameStates.Contains(GameState)) {
      if(GUI.Button(NextPos, "RESET")) {
        SetReset();
      }
    }

    if(Input.GetKeyDown(KeyCode.Escape)) { //back button
      SetMainMenu();
    }

    if(GameState.Equals("" + GAMESTATE_STATEREADY)) {
      GameMessage.GetComponent<GUIText>().text = "";
      GameMessage.GetComponent<GUIText>().text = GameInstruction;
    }
    if(GameState.Equals("" + GAMESTATE_STATEPLAYING)) {
      string Message = "";
      // A throw counts as finished only after a launch, and only once no ball clone can be found
      // by name.
      if(IsLaunched &&
        GameObject.Find(string.Format("{0}(Clone)", MyProjectile.gameObject.name)) == null
        ) {
        // MyScore keeps the best count across throws, and only SetReset sets it back to 0.
        MyScore = Mathf.Max(MyScore, GetScore());
        float Delay = 1F;
        Delay = 0.5F;
        if(IsStrike()) {
          Message = "Strike!";

          StartCoroutine(SetAdvance(Delay));
        } else {
          Message = "No Strike.";
          StartCoroutine(SetDelayedScene(GameList[GameName][PROPERTYKEY_GAMESCENE].Value, Delay));
        }
        GameMessage.GetComponent<GUIText>().text = "" + Message;
        // OnGUI can run several times per frame, so moving to ended here means the result
        // coroutine is started only once.
        GameState = "" + GAMESTATE_STATEENDED;
      }
      // While the ball is still out, Message stays empty and clears the text on each GUI call.
      GameMessage.GetComponent<GUIText>().text = "" + Message;
    }
  }

  protected virtual IEnumerator SetTouchesStart() {
    // This polls once per fixed step while playing. Holding the mouse button calls SetTapHold on
    // every step, so each step over the glass replaces the ball with a new one.
    while(GameState.Equals(GAMESTATE_STATEPLAYING)) {
      if(FlagMouse) { //simulate touches on pc with left mouse
        if(Input.GetMouseButton(0)) {
          SetTapHold(Input.mousePosition);
        }
      } else {
        if(Input.touchCount > 0) {
          ArrayList TouchPhases = new ArrayList();
          TouchPhases.Add(TouchPhase.Moved);
          TouchPhases.Add(TouchPhase.Stationary);
          foreach(Touch TouchInput in Input.touches) {
            if(TouchPhases.Contains(TouchInput.phase)) {
              SetTapHold(TouchInput.position);
            }
            // Only the first touch is inspected, and it is skipped unless its phase is Moved or
            // Stationary.
            break;
          }
        }
      }

      yield return new WaitForFixedUpdate();
    }
    yield return null;
  }

  protected virtual void SetTapHold(Vector3 TouchPosition) {
    Vector3 NextPosition = new Vector3(TouchPosition.x, TouchPosition.y, 0);
    Ray ray = camera.ScreenPointToRay(NextPosition);
    RaycastHit[] raycasthits = Physics.RaycastAll(ray); // array of all that the ray collides into
    IsLaunching = true;
    foreach(RaycastHit raycasthit in raycasthits) {
      GameObject NextGameObject = raycasthit.collider.gameObject;
      // Only a hit on the glass throws a ball, and other colliders along the ray are ignored.
      if(NextGameObject.Equals(MyGlass)) {
        // This destroys the previous ball so that at most one thrown clone exists, which the
        // end-of-throw check in OnGUI relies on.
        DestroyByPrefix(string.Format("{0}(Clone)", MyProjectile.gameObject.name));
        // The ball spawns 0.1 beyond the hit point in z, then gets an impulse of 10 along its
        // forward axis and 1 along its up axis.
        NextPosition = new Vector3(raycasthit.point.x, raycasthit.point.y, raycasthit.point.z + 0.1F);
        GameObject NextProjectile = Instantiate(MyProjectile, NextPosition, Quaternion.identity) as GameObject;
        NextProjectile.renderer.enabled = true;
        NextProjectile.rigidbody.isKinematic = false;
        NextProjectile.rigidbody.useGravity = true;
        NextProjectile.renderer.material.SetColor("_Color", new Color(Random.value, Random.value, Random.value));
        NextProjectile.rigidbody.AddForce(NextProjectile.transform.forward * 10, ForceMode.Impulse);
        NextProjectile.rigidbody.AddForce(NextProjectile.transform.up * 1, ForceMode.Impulse);
        IsLaunched = true;
      }
    }
  }

  void SetTargets() {
    //load
    GameObject Target;
    float RowOffset = 0F;
    //@base 3
    for(int i = 0; i < 3; i++) {
      // x is (platform x + i + row offset) * 0.1 - platform x * 0.5. With platform x at 0, the
      // base row sits at 0, 0.1 and 0.2, the middle row at 0.05 and 0.15, and the top can at 0.1,
      // so each row is centred on the row below.
      Vector3 TargetPosition = new Vector3((MyPlatform.transform.position.x + i + RowOffset) * 0.1F - MyPlatform.transform.position.x * 0.5F,
        -0.6F, MyPlatform.transform.position.z
      );
      Target = Instantiate(MyTarget, TargetPosition, Quaternion.identity) as GameObject;
      Target.transform.position = TargetPosition;
      Target.rigidbody.isKinematic = false;
      Target.rigidbody.useGravity = true;
      Target.renderer.material.SetColor("_Color", new Color(Random.value, Random.value, Random.value));
    }
    RowOffset = 0.5F;
    //@2nd level 2
    for(int i = 0; i < 2; i++) {
      Vector3 TargetPosition = new Vector3((MyPlatform.transform.position.x + i + RowOffset) * 0.1F - MyPlatform.transform.position.x * 0.5F,
        -0.4F, MyPlatform.transform.position.z
      );
      Target = Instantiate(MyTarget, TargetPosition, Quaternion.identity) as GameObject;
      Target.transform.position = TargetPosition;
      Target.rigidbody.isKinematic = false;
      Target.rigidbody.useGravity = true;
      Target.renderer.material.SetColor("_Color", new Color(Random.value, Random.value, Random.value));
    }
    RowOffset = 1F;
    //@final level 1
    for(int i = 0; i < 1; i++) {
      Vector3 TargetPosition = new Vector3((MyPlatform.transform.position.x + i + RowOffset) * 0.1F - MyPlatform.transform.position.x * 0.5F,
        -0.2F, MyPlatform.transform.position.z
      );
      Target = Instantiate(MyTarget, TargetPosition, Quaternion.identity) as GameObject;
      Target.transform.position = TargetPosition;
      Target.rigidbody.isKinematic = false;
      Target.rigidbody.useGravity = true;
      Target.renderer.material.SetColor("_Color", new Color(Random.value, Random.value, Random.value));
    }
  }

  int GetScore() {
    int Score = 0;
    float NextScore = 0;
    float TargetTilt = 0.2F;

    // FindObjectsOfType returns only active objects, so destroyed or inactive cans are not
    // counted.
    GameObject[] GameObjects = FindObjectsOfType<GameObject>();
    foreach(GameObject MyObject in GameObjects) {
      if(MyObject.name.StartsWith(string.Format("{0}(Clone)", MyTarget.gameObject.name))) {
        // Converts degrees to radians. A can counts when its x rotation exceeds 0.2 rad, about
        // 11.5 degrees, either way.
        NextScore = Mathf.Deg2Rad * Mathf.DeltaAngle(0F, MyObject.transform.localRotation.eulerAngles.x);
        // DeltaAngle maps x into -180 to 180. For example, 350 degrees gives -10, about -0.17 rad,
        // which is not counted, while 20 degrees gives about 0.35 rad, which counts.
        if(Mathf.Abs(NextScore) > TargetTilt) {
          Score++;
        }
      }
    }

    return Score;
  }

  bool IsStrike() {
    bool IsStrike = false;
    int TargetCount = 0;
    int TiltCount = 0;
    GameObject[] GameObjects = FindObjectsOfType<GameObject>();
    foreach(GameObject MyObject in GameObjects) {
      if(MyObject.name.StartsWith(string.Format("{0}(Clone)", MyTarget.gameObject.name))) {
        // A can counts as moved once its world z is more than 0.01 away from 2.
        if(Mathf.Abs(MyObject.transform.position.z - 2) > 0.01F) {
          TiltCount++;
        }
        TargetCount++;
      }
    }
    // A strike means every can found has moved. If no cans are found, 0 >= 0 also gives a strike.
    if(TiltCount >= TargetCount) {
      IsStrike = true;
    }

    return IsStrike;
  }

  /// <summary>
  /// After the delay this loads the Guess scene listed in GameList, where the Guess camera runs the
  /// bonus round.
  /// </summary>
  IEnumerator SetAdvance(float seconds) {
    yield return new WaitForSeconds(seconds);
    Application.LoadLevel(GameList[GAMEITEM_SHELLEYINTINCANALLEYGUESS][PROPERTYKEY_GAMESCENE].Value);

    yield return null;
  }

}
