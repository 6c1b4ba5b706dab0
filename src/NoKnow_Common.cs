/*
 * Base for this game's components: it forces portrait orientation at start, sets GameName to the
 * NoKnow item on each reset, and finds the camera platform by that name until the lookup succeeds.
 */
using UnityEngine;

public class NoKnow_Common : EvreTra_Common {
    protected GameObject MainCamera;

    private void Start() {
        SetStart();
    }

    private void Update() {
        SetGameObjects();
    }

    protected override void SetGameObjects() {
        base.SetGameObjects();

        if (MainCamera == null) {
            MainCamera = GameObject.Find(GameName + " Camera Platform");
        }
    }

    public override void SetReset() {
        base.SetReset();

        GameName = "" + GAMEITEM_NOKNOW;

        FlagStarted = true;
    }

    protected override void SetStart() {
        base.SetStart();
        
        Screen.orientation = ScreenOrientation.Portrait;
    }
}
