/*
 * Runs a timed round as the main game camera, moving through three states kept in a static string:
 * ready, playing and ended. OnGUI draws the EXIT, PLAY and RESET buttons and the status text, and
 * PLAY starts a platform touch coroutine and a 20 second countdown whose end switches the state to
 * ended. While playing, Update slowly spins the camera, keeps up to five target clones spawned
 * near a marker, and returns a second projectile camera to this camera's pose once the platform
 * stops delaying its grid cells. The public play coroutines fire coloured projectile clones and
 * push that second camera forward. Scene objects are found by names prefixed with GameName and
 * cached the first time the lookup succeeds.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class NoKnow_Camera : NoKnow_Common {
    public static string GAMESTATE_STATEREADY = "ready";
    public static string GAMESTATE_STATEPLAYING = "playing";
    public static string GAMESTATE_STATEENDED = "ended";
    /// <summary>
    /// Static, so every instance shares one state; Update and OnGUI call Equals on it, so it must
    /// hold a value before either runs.
    /// </summary>
    public static string GameState {get; set;}
    
    protected GameObject GameMessage {get; set;}

    /// <summary>
    /// Static and public; cleared in SetReset and shown in the playing and final messages.
    /// </summary>
    public static int MyScore {get; set;}
    /// <summary>
    /// Starting value for MyTimer, which SetTimerStart lowers by one each second.
    /// </summary>
    private const int COUNTDOWN_SECONDS = 20;

    protected string GameInstruction;
    protected bool FlagMouse {get; set;}

    private int MyTimer {get; set;}
    /// <summary>
    /// Either -1 or 1 after SetReset; the sign sets the spin direction of the camera and which side
    /// new targets lean toward.
    /// </summary>
    private int MyDirection {get; set;}
    private GameObject MyPlatform {get; set;}

    private GameObject MyProjectile {get; set;}
    public GameObject MyTarget {get; set;}
    private GameObject MyMarker {get; set;}

    private GameObject MyCameraProjectile {get; set;}

    /// <summary>
    /// Distance in front of the camera used when a screen point is turned into a world point in
    /// SetPlayVerticalStart.
    /// </summary>
    private const float OFFSET_Z_TARGET = 10;

    private const int MAX_TARGETS = 5;
    /// <summary>
    /// A projectile camera at this depth counts as parked; the play coroutines raise it to one
    /// above this camera's depth so it draws on top.
    /// </summary>
    private const float CAMERAPROJECTILE_DEPTHORIGINAL = -1f;

    private void Start() {
        SetStart();
    }

    private void Update() {
        // Runs every frame so that lookups which found nothing keep retrying.
        SetGameObjects();
        
        if (GameState.Equals(GAMESTATE_STATEPLAYING)) {
            if (!MyPlatform.GetComponent<NoKnow_Platform>().IsGridCellsDelaying()) {
                // The depth check makes the park step run once after each shot, not every frame.
                if (MyCameraProjectile.camera.depth != CAMERAPROJECTILE_DEPTHORIGINAL) {
                    MyCameraProjectile.transform.position = transform.position;
                    MyCameraProjectile.transform.rotation = transform.rotation;
                    MyCameraProjectile.camera.depth = CAMERAPROJECTILE_DEPTHORIGINAL;
                        
                    MyCameraProjectile.rigidbody.useGravity = true;
                    MyCameraProjectile.rigidbody.isKinematic = false;
                    MyCameraProjectile.rigidbody.velocity = Vector3.zero;
                    MyCameraProjectile.rigidbody.angularVelocity = Vector3.zero;
                    MyCameraProjectile.rigidbody.useGravity = false;
                    MyCameraProjectile.rigidbody.isKinematic = true;
                }
            }
            else {
                // RotateTowards takes a maximum step in degrees, so this turns at 25 degrees per
                // second; at 60 fps each frame turns about 0.42 degrees.
                float slerpfactor = 25f * Time.deltaTime;   
                MyCameraProjectile.camera.depth = camera.depth+1f;
                MyCameraProjectile.transform.rotation = Quaternion.RotateTowards(MyCameraProjectile.transform.rotation, transform.rotation, slerpfactor);
            }
                
            // Turns 0.1 degree per frame in the sign of MyDirection; at 60 fps that is 6 degrees
            // per second.
            transform.RotateAround(transform.position, transform.up, MyDirection * 0.1f);
    
            SetTargets();
            
            // Pinning the timer to 1 makes the next one-second tick of SetTimerStart bring it to
            // 0, so the round ends within about a second.
            if (FlagCheat) {
                MyTimer = 1;
            }
        }
    }

    /// <summary>
    /// Returns the game to the ready state, clears leftover clones and picks a new spin direction.
    /// </summary>
    public override void SetReset() {
        base.SetReset();

        GameState = GAMESTATE_STATEREADY;
        MyScore = 0;
        MyTimer = COUNTDOWN_SECONDS;

        GameInstruction = "" + GameName.ToUpper() + "\r\n\r\nRequirements: " +  GetGameRequirements() + "\r\n\r\nTap PLAY to start.\r\nTap hold to move piece\r\nto complete row/column of same type.\r\n";

        FlagMouse = false;
        if (Input.mousePresent) {
            FlagMouse = true;
        }
        
        SetGameObjects();

        // Instantiate names copies "<name>(Clone)", so these calls remove targets, projectiles and
        // ragdolls left from an earlier round; MyTarget must already be found, which the
        // SetGameObjects call above handles.
        DestroyByPrefix(MyTarget.name + "(Clone)");
        DestroyByPrefix(GameName + " Projectile(Clone)");
        DestroyByPrefix(GameName + " Ragdoll(Clone)");
        
        // The integer overload excludes the upper bound, so this gives 0 or 1, and 0 is mapped to
        // -1.
        MyDirection = UnityEngine.Random.Range(0, 2);
        if (MyDirection == 0) {
            MyDirection = -1;
        }

        SetGameObjects();
        // The platform is reset only once it has started.
        if (MyPlatform != null && MyPlatform.GetComponent<NoKnow_Platform>().GetFlagStarted()) {
            MyPlatform.GetComponent<NoKnow_Platform>().SetReset();
        }

        // Stops the timer and the platform touch coroutine too, because both were started on this
        // component.
        StopAllCoroutines();
        FlagStarted = true;
    }
    
    protected override void SetGameObjects() {
        base.SetGameObjects();

        // Each lookup runs only while its field is null, so once an object is found it is kept.
        if (GameMessage == null) {
            GameMessage = GameObject.Find(GameName + " Game Message");
        }

        if (MyPlatform == null) {
            MyPlatform = GameObject.Find(GameName + " Platform");
        }

        if (MyProjectile == null) {
            MyProjectile = GameObject.Find(GameName + " Projectile");
        }
        if (MyTarget == null) {
            MyTarget = GameObject.Find(GameName + " TargetTwo");
        }
        if (MyMarker == null) {
            MyMarker = GameObject.Find(GameName + " Marker");
        }
        if (MyCameraProjectile== null) {
            MyCameraProjectile = GameObject.Find(GameName + " Camera Projectile");
        }
    }

    private void OnGUI() {
        // Buttons are a quarter of the screen wide and a quarter of that high, stacked at the
        // right edge; on an 800 pixel wide screen they are 200 by 50, with the second button at y
        // = 60.
        float width = Screen.width * 0.25f;
        float height = width * 0.25f;

        Rect buttonexit = new Rect(Screen.width - width, 0 + (10 + height) * 0, width, height);
        ArrayList GameStates = new ArrayList();
        // After the round has ended, EXIT reloads this game with no delay; in any other state it
        // goes to the main menu.
        if (GUI.Button(buttonexit, "EXIT")) {
            GameStates = new ArrayList();
            GameStates.Add(GAMESTATE_STATEENDED);
            if (GameStates.Contains(GameState)) {
                SetGameLoad("" + GameName, 0f);
                return;
            }
            else {
                SetMainMenu();
            }
        }
        
        Rect buttonplay = new Rect(Screen.width - width, 0 + (10 + height) * 1, width, height);
        GameStates = new ArrayList();
        GameStates.Add(GAMESTATE_STATEREADY);
        if (GameStates.Contains(GameState)) {
            if (GUI.Button(buttonplay, "PLAY")) {
                GameState = GAMESTATE_STATEPLAYING;
                // Both coroutines run on this component, so SetReset's StopAllCoroutines ends
                // them.
                StartCoroutine(MyPlatform.GetComponent<NoKnow_Platform>().SetTouchesStart());
                StartCoroutine(SetTimerStart());
            }
        }

        GameStates = new ArrayList();
        GameStates.Add(GAMESTATE_STATEPLAYING);
        GameStates.Add(GAMESTATE_STATEENDED);
        if (GameStates.Contains(GameState)) {
            // Uses the same rectangle as PLAY; the states that show the two buttons never overlap,
            // so only one is drawn.
            if (GUI.Button(buttonplay, "RESET")) {
                SetReset();
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            SetMainMenu();
        }

        // Each state writes its own text into the message object, so it must have been found by
        // name before OnGUI runs.
        if (GameState.Equals("" + GAMESTATE_STATEREADY)) {
            GameMessage.guiText.text = "";
            GameMessage.guiText.text = GameInstruction;
        }
            
        if (GameState.Equals("" + GAMESTATE_STATEPLAYING)) {
            string MyMessage = "Timer: " + MyTimer + "\r\nScore: " + MyScore + "\r\n";
            GameMessage.guiText.text = MyMessage;
        }

        if (GameState.Equals("" + GAMESTATE_STATEENDED)) {
            string MyMessage = "Final Score: " + MyScore + "\r\n\r\nTap RESET / EXIT to continue\r\n";
            GameMessage.guiText.text = MyMessage;
        }
    }

    /// <summary>
    /// Polls input once per fixed update while playing: a held left mouse button, or on touch
    /// devices only the first touch, and only while it is moving or held still.
    /// </summary>
    protected virtual IEnumerator SetTouchesStart() {
        while (GameState.Equals(GAMESTATE_STATEPLAYING)) {
            if (FlagMouse) {
                if (Input.GetMouseButton(0)) {
                    SetTapHold(Input.mousePosition);
                }
            }
            else {
                if (Input.touchCount > 0) {
                    ArrayList TouchPhases = new ArrayList();
                    TouchPhases.Add(TouchPhase.Moved);
                    TouchPhases.Add(TouchPhase.Stationary);

                    foreach (Touch touch in Input.touches) {
                        if (TouchPhases.Contains(touch.phase)) {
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

    protected virtual void SetTapHold(Vector3 TouchPosition) {
        Vector3 position = new Vector3(TouchPosition.x, TouchPosition.y, 0);
        
        // The screen point goes into a ray from this camera and RaycastAll collects every collider
        // along it.
        Ray MyRay = camera.ScreenPointToRay(position);

        RaycastHit[] MyHits = Physics.RaycastAll(MyRay);
        foreach (RaycastHit MyHit in MyHits) {
            GameObject gameObject = MyHit.collider.gameObject;
            if (gameObject.Equals(MyHit.collider.gameObject)) {
            }
        }
    }

    /// <summary>
    /// Counts down from 20 in one-second steps and stops early if the state leaves playing; it then
    /// sets ended, so a full round lasts about 20 seconds.
    /// </summary>
    private IEnumerator SetTimerStart() {
        MyTimer = COUNTDOWN_SECONDS;
        while (GameState.Equals(GAMESTATE_STATEPLAYING) && (MyTimer > 0)) {
            yield return new WaitForSeconds(1);
            MyTimer--;
        }
        GameState = GAMESTATE_STATEENDED;
        StopCoroutine(SetTimerStart());
        yield return null;
    }


    public IEnumerator SetPlayHorizontalStart(int From, int To, Color MyColor) {
        // One projectile per cell in the span, counting both ends: From 2 and To 5 give 4 clones.
        int Total = Mathf.Abs(To - From) + 1;
        // Scaled by the frame time of the calling frame; at 60 fps this is about 4.17.
        float force = 250f * Time.deltaTime;

        for (int i = 0; i < Total; i++) {
            GameObject clone = Instantiate(MyProjectile) as GameObject;
            clone.renderer.material.SetColor("_Color", MyColor);
            // A random viewport point is turned into a world point 5 units in front of the camera
            // and moved 1 more unit forward.
            Vector3 position = new Vector3(UnityEngine.Random.Range(0f, camera.rect.width), UnityEngine.Random.Range(0f, camera.rect.height), 0);
            position = camera.ViewportToScreenPoint(position);
            position = new Vector3(position.x, position.y, 5);
            position = camera.ScreenToWorldPoint(position);
            position += transform.forward * 1;
            clone.transform.position = position;
            
            clone.rigidbody.useGravity = true;
            clone.rigidbody.isKinematic = false;
            
            clone.rigidbody.AddForce(transform.forward * force, ForceMode.Impulse);
            clone.rigidbody.AddForce(transform.up * force, ForceMode.Impulse);
            clone.rigidbody.AddTorque(UnityEngine.Random.value * Vector3.one * force, ForceMode.Impulse);
            
            // Each clone is removed 2.5 seconds after it is spawned.
            Destroy(clone, 2.5f);
        }

        // After a quarter second the projectile camera is raised above this one and launched, and
        // Update parks it again once the platform stops delaying.
        yield return new WaitForSeconds(0.25f);
        MyCameraProjectile.camera.depth = camera.depth+1f;
        MyCameraProjectile.rigidbody.useGravity = true;
        MyCameraProjectile.rigidbody.isKinematic = false;
        MyCameraProjectile.rigidbody.AddForce(transform.forward * force, ForceMode.Impulse);
        MyCameraProjectile.rigidbody.AddForce(transform.up * force, ForceMode.Impulse);

        yield return null;
    }

    public IEnumerator SetPlayVerticalStart(int From, int To, Color MyColor) {
        int Total = Mathf.Abs(To - From) + 1;
        float force = 250f * Time.deltaTime;
        Vector3 position;

        for (int i = 0; i < Total; i++) {
            GameObject clone = Instantiate(MyProjectile) as GameObject;
            clone.renderer.material.SetColor("_Color", MyColor);
            position = new Vector3(UnityEngine.Random.Range(0f, camera.rect.width), UnityEngine.Random.Range(camera.rect.height, camera.rect.height), 0);
            position = camera.ViewportToScreenPoint(position);
            position = new Vector3(position.x, position.y, OFFSET_Z_TARGET);
            position = camera.ScreenToWorldPoint(position);
            position += transform.forward * 0.1f;
            // Clones start 5 units above the marker, turned up to 30 degrees either way around the
            // camera's up axis, and fall under gravity.
            position = MyMarker.transform.position;
            position = new Vector3(position.x, position.y + 5, position.z);
            clone.transform.position = position;
            clone.transform.RotateAround(transform.position, transform.up, UnityEngine.Random.Range(-30f, 30f));
            
            clone.rigidbody.useGravity = true;
            clone.rigidbody.isKinematic = false;
            clone.rigidbody.AddTorque(UnityEngine.Random.value * Vector3.one * force, ForceMode.Impulse);
            
            Destroy(clone, 2.5f);
        }

        yield return new WaitForSeconds(0.25f);
        MyCameraProjectile.camera.depth = camera.depth+1f;
        position = MyCameraProjectile.transform.localEulerAngles;
        // The projectile camera is tilted 45 degrees on its local x axis; parking it in Update
        // restores this camera's rotation.
        position = new Vector3(position.x - 45, position.y, position.z);
        MyCameraProjectile.transform.localEulerAngles = position;

        yield return null;
    }

    /// <summary>
    /// Spawns at most one target per frame until five clones exist.
    /// </summary>
    private void SetTargets() {
        ArrayList Targets = EvreTra_Camera.GetGameObjectsByPrefix(MyTarget.name + "(Clone)");
        if (!"version2".Equals("")) {
            for (int i = 0; i < Targets.Count; i++) {
                GameObject Target = Targets[i] as GameObject;
                // Targets no camera is drawing are destroyed; Destroy takes effect at the end of
                // the frame, so they still count toward the limit below this frame.
                if (!Target.renderer.isVisible) {
                    Destroy(Target);
                }
            }
            if (Targets.Count >= MAX_TARGETS) {
                return;
            }
            if (Targets.Count < MAX_TARGETS) {
                
                GameObject clone = Instantiate(MyTarget) as GameObject;
                Vector3 position = MyMarker.transform.position;
                position = new Vector3(position.x, position.y-1, position.z);
                clone.transform.position = position;
                
                // New targets spawn one unit below the marker and are turned around the camera,
                // with the angle range leaning toward the spin direction: -30 to 60 degrees for -1
                // and -60 to 30 for 1.
                if (MyDirection < 0) {
                    clone.transform.RotateAround(transform.position, transform.up, UnityEngine.Random.Range(-30f, 60f));
                }
                if (MyDirection > 0) {
                    clone.transform.RotateAround(transform.position, transform.up, UnityEngine.Random.Range(-60f, 30f));
                }

                position = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f));
                clone.transform.localEulerAngles = position;

                // The integer overload gives 0, 1 or 2, so the colour comes from one of three
                // piece types.
                clone.renderer.material.SetColor("_Color", NoKnow_Platform.GetPieceTypeColour(UnityEngine.Random.Range(0, 3)));
            }
            return;
        }

        for (int i = 0; i < Targets.Count; i++) {
            GameObject Target = Targets[i] as GameObject;
            if (!Target.transform.Find("Player Root").gameObject.renderer.isVisible) {
                Destroy(Target);
            }
        }

        if (Targets.Count >= MAX_TARGETS) {
            return;
        }
        if (Targets.Count < MAX_TARGETS) {
            GameObject clone = Instantiate(MyTarget) as GameObject;
            Vector3 position = MyMarker.transform.position;
            position = new Vector3(position.x, position.y-1, position.z);
            clone.transform.position = position;
            
            if (MyDirection < 0) {
                clone.transform.RotateAround(transform.position, transform.up, UnityEngine.Random.Range(-30f, 60f));
            }
            if (MyDirection > 0) {
                clone.transform.RotateAround(transform.position, transform.up, UnityEngine.Random.Range(-60f, 30f));
            }

            clone.transform.LookAt(transform.position);

            clone.transform.Find("Player Root/Player Neck/Player Head").gameObject.renderer.material.SetColor("_Color", NoKnow_Platform.GetPieceTypeColour(UnityEngine.Random.Range(0, 3)));
        }
    }

    /// <summary>
    /// Lets other components check whether SetReset has run.
    /// </summary>
    public bool GetFlagStarted() {
        return FlagStarted;
    }
}
