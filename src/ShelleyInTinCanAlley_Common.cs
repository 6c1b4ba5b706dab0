/*
 * Common base for the game's scripts: it sets the game name on reset, finds the camera by that
 * name and forces landscape-left orientation at start.
 */
using UnityEngine;

public class ShelleyInTinCanAlley_Common : EvreTra_Common {
  protected GameObject MainCamera;

  void Start() {
    SetStart();
  }

  void Update() {
    SetGameObjects();
  }

  protected override void SetGameObjects() {
    base.SetGameObjects();
    if(MainCamera == null) {
      MainCamera = GameObject.Find(GameName + " Camera");
    }
  }

  public override void SetReset() {
    base.SetReset();
    GameName = "" + GAMEITEM_SHELLEYINTINCANALLEY;
    FlagStarted = true;
  }

  protected override void SetStart() {
    base.SetStart();

    Screen.orientation = ScreenOrientation.LandscapeLeft;
  }
}
