/*
 * Runs a bonus round of three face-down cards, each hiding one of three scene figures. Update
 * re-creates any missing card, and SetCardMap then shuffles the figures and parents a copy under
 * each card. SetReset starts the touch-polling coroutine, which passes each held tap to
 * SetTapHold. A tapped card spins and shows its figure: one figure keeps the round open, while the
 * other two end it and, after SetNext's three-second wait, either call SetGameLoad or reload the
 * main game scene. GameState is static in the base class, and it both keeps the polling loop
 * running and records the outcome.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShelleyInTinCanAlleyGuess_Camera : ShelleyInTinCanAlley_Camera {
  /// <summary>
  /// These name scene objects used as templates. SetCardMap clones them, so the copy under a card
  /// is found by one of these names plus (Clone).
  /// </summary>
  const string CARD_A = "Swat@t-pose_2";
  const string CARD_B = "Vincent@t-pose_3";
  const string CARD_C = "Zombie@walking_2";
  /// <summary>
  /// Cards are named MyTarget's name, a space and an index from 0 to 2, and every card lookup in
  /// this class depends on that pattern.
  /// </summary>
  const int MAX_TARGETS = 3;

  ArrayList CardMap;

  void Start() {
    SetStart();
  }

  void Update() {
    SetGameObjects();

    //Logic
    if(MyTarget != null) {
      // A new deal happens when any one of the three numbered cards is missing, for example after
      // SetReset destroys them by name prefix.
      bool HasItem = true;
      for(int i = 0; i < MAX_TARGETS; i++) {
        if(GameObject.Find(MyTarget.name + " " + i) == null) {
          HasItem = false;
          break;
        }
      }
      if(!HasItem) { //new game
        SetTargets();
      }
    }
  }

  //Methods
  public override void SetReset() {
    base.SetReset();

    // This replaces the main game name set by base.SetReset, so the destroy prefix and the later
    // lookups use the Guess names.
    GameName = "" + GAMEITEM_SHELLEYINTINCANALLEY + " Guess";

    GameState = GAMESTATE_STATEREADY;
    DestroyByPrefix(GameName + " Card ");
    // Coroutines are stopped before the new polling loop starts, so the fresh loop is not stopped
    // with the old ones. The loop runs while the state is ready, so cards respond without a PLAY
    // button.
    StopAllCoroutines();
    StartCoroutine(SetTouchesStart());

    FlagStarted = true;
  }

  void OnGUI() {
    float ButtonWidth = Screen.width * 0.15F;
    float ButtonHeight = ButtonWidth * 0.25F;
    Rect NextPos = new Rect(Screen.width - ButtonWidth, 0 + (ButtonHeight + 10) * 0, ButtonWidth, ButtonHeight);
    if(GUI.Button(NextPos, "EXIT")) {
      if(GameMessage != null) {
        GameMessage.GetComponent<GUIText>().text = "Loading...";
      }
      // EXIT leaves the bonus round for the main game scene rather than the main menu.
      Application.LoadLevel("" + GameList[GAMEITEM_SHELLEYINTINCANALLEY][PROPERTYKEY_GAMESCENE].Value);
    }

    NextPos = new Rect(Screen.width - ButtonWidth, 0 + (ButtonHeight + 10) * 1, ButtonWidth, ButtonHeight);
    ArrayList GameStates = new ArrayList();
    GameStates.Add(GAMESTATE_STATEREADY);
    if(GameStates.Contains(GameState)) {
      // This is rewritten on every GUI call while the state is ready. Once a tap changes the
      // state, the messages set by SetTapHold stay on screen.
      GameMessage.GetComponent<GUIText>().text = "BONUS STAGE...\r\nTap on a card to select.\r\n\r\nCard Zombie will return to game\r\nCard Normal figure gives one more chance to choose.\r\nCard SWAT will advance the game\r\n";
    }
  }

  void SetTargets() {
    //load
    GameObject Target;
    Vector3 NextPoint;

    // Only missing cards are created, so existing cards keep their places. For i from 0 to 2, x is
    // -0.5, 0 and 0.5, all at z 1.
    for(int i = 0; i < MAX_TARGETS; i++) {
      if(GameObject.Find(MyTarget.name + " " + i) != null) {
        continue;
      }
      NextPoint = new Vector3(i * 0.5F - 0.5F, 0F, 1);
      Target = Instantiate(MyTarget, NextPoint, Quaternion.identity) as GameObject;
      Target.name = MyTarget.name + " " + i;
      Target.rigidbody.useGravity = true;
      Target.rigidbody.isKinematic = false;
    }

    // This runs after every deal, even a partial one, and attaches a freshly shuffled figure under
    // each of the three cards.
    SetCardMap();
  }

  //Methods
  protected override void SetGameObjects() {
    base.SetGameObjects();
    if(MyTarget == null) {
      MyTarget = GameObject.Find(GameName + " Card");
    }
  }

  protected override void SetTapHold(Vector3 TouchPosition) {
    Vector3 NextPosition = new Vector3(TouchPosition.x, TouchPosition.y, 0);
    Ray ray = camera.ScreenPointToRay(NextPosition);
    RaycastHit[] raycasthits = Physics.RaycastAll(ray); // array of all that the ray collides into
    foreach(RaycastHit raycasthit in raycasthits) {
      GameObject NextGameObject = raycasthit.collider.gameObject;
      if(NextGameObject.name.StartsWith(MyTarget.gameObject.name + " ")) {
        //Spin card
        NextGameObject.rigidbody.angularVelocity = new Vector3(1, 0, 0);
        NextGameObject.renderer.material.SetColor("_Color", new Color(Random.value, Random.value, Random.value));

        NextGameObject.transform.Find("Directional light").gameObject.SetActive(true);

        // A card without the CARD_B figure ends the round at once, which also ends the polling
        // loop at its next check. A card holding neither CARD_A nor CARD_C falls through with the
        // state ended and no message.
        if(NextGameObject.transform.Find(CARD_B + "(Clone)") == null) { //end only when not showing CARD_B
          GameState = GAMESTATE_STATEENDED;
          if(NextGameObject.transform.Find(CARD_A + "(Clone)") != null) {
            GameMessage.GetComponent<GUIText>().text = "Card SWAT. Advance...\r\n";

            // The break stops the hit loop, so one tap starts at most one SetNext.
            StartCoroutine(SetNext(CARD_A));
            break;
          }
          if(NextGameObject.transform.Find(CARD_C + "(Clone)") != null) {
            GameMessage.GetComponent<GUIText>().text = "Card Zombie. Try playing again...\r\n";

            StartCoroutine(SetNext(CARD_C));
            break;
          }
        }

        // Setting playing keeps the polling loop alive, so another card can be chosen.
        if(NextGameObject.transform.Find(CARD_B + "(Clone)") != null) {
          GameState = GAMESTATE_STATEPLAYING;
          GameMessage.GetComponent<GUIText>().text = "Card Norm. Choose Again.\r\n";
        }
      }
    }
  }

  protected override IEnumerator SetTouchesStart() {
    ArrayList GameStates = new ArrayList();
    GameStates.Add(GAMESTATE_STATEREADY);
    GameStates.Add(GAMESTATE_STATEPLAYING);
    // Unlike the base loop, this one also polls in the ready state, because the bonus round starts
    // in ready.
    while(GameStates.Contains(GameState)) {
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
            // Only the first touch is ever inspected, and it is skipped unless its phase is Moved
            // or Stationary.
            break;
          }
        }
      }

      yield return new WaitForFixedUpdate();
    }
    yield return null;
  }

  void SetCardMap() {
    //load
    CardMap = new ArrayList();
    CardMap.Add(CARD_A);
    CardMap.Add(CARD_B);
    CardMap.Add(CARD_C);
    if(CardMap.Count != MAX_TARGETS) {
      return;
    }
    int index;
    GameObject CardObject;

    // This condition always holds, so the shuffle always runs.
    if(!"0".Equals("1")) {
      ArrayList NextCardMap = new ArrayList();
      // Each pass removes an entry at a random index, which produces a random order. Random.Range
      // with int bounds excludes the upper bound, so index stays in range.
      while(CardMap.Count > 0) {
        index = Random.Range(0, CardMap.Count);
        NextCardMap.Add(CardMap[index]);
        CardMap.RemoveAt(index);
      }
      CardMap = NextCardMap;
      // Card i receives CardMap[i]. For example, a shuffle of B, C, A puts the CARD_B figure under
      // card 0.
      for(int i = CardMap.Count - 1; i >= 0; i--) {
        // Instantiate copies the named scene object, so the copy's name ends in (Clone), which is
        // what SetTapHold searches for.
        CardObject = Instantiate(GameObject.Find(CardMap[i] as string)) as GameObject;
        CardObject.transform.localScale = Vector3.one * 0.1F;
        CardObject.transform.parent = GameObject.Find(MyTarget.gameObject.name + " " + i).transform;
        CardObject.transform.localPosition = new Vector3(0, -0.01F, 0.1F);
        // This sets world angles, not local ones, so the figure's orientation does not depend on
        // the card's current rotation.
        CardObject.transform.eulerAngles = new Vector3(180, 180, 0.1F);
      }
    }
  }

  IEnumerator SetNext(string cardType) {

    // The wait keeps the result message on screen for three seconds before any scene change.
    yield return new WaitForSeconds(3);

    // Any other card type just lets the coroutine finish.
    if(cardType.Equals(CARD_A)) {
      //advance
      SetGameLoad("" + GAMEITEM_SHELLEYINTINCANALLEY, 0F);
    }
    if(cardType.Equals(CARD_C)) {
      Application.LoadLevel(GameList[GAMEITEM_SHELLEYINTINCANALLEY][PROPERTYKEY_GAMESCENE].Value);
    }

    yield return null;
  }

}
