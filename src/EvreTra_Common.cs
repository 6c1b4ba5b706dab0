/*
 * Builds and holds, in static JSON objects, the catalogue of mini-games and a small set of
 * preferences, and picks which game scene to load next. On each Start, SetReset fills GamePref
 * (random-playlist flag and gravity), then GameList (one entry per game with landing flag, label,
 * scene, requirements and date), and then applies gravity to the physics engine; the lookup
 * methods depend on that data being in place. SetGameLoad reads the playlist flag and may replace
 * the requested game with one drawn by GetRandomGame from a shuffled static queue. It then looks
 * up that entry's scene name and loads it after a delay through a coroutine. Because GamePref,
 * GameList and the shuffle queue are static, they outlive scene loads and every instance shares
 * them, while subclasses hook in through the virtual SetStart, SetReset, SetUpdate and
 * SetGameObjects methods.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

/// <summary>
/// Start and Update are private and only forward to the virtual Set methods, so subclasses change
/// start-up and per-frame behaviour by overriding those methods.
/// </summary>
public class EvreTra_Common : Common_Common{
  #region "START"



  private void
    Start(){
      // Unity calls this once before the first frame; all setup goes through SetStart so an
      // override can replace or extend it.
      SetStart ();
  }
  private void
    Update(){
    // Runs every frame; the base SetGameObjects is empty, so per-frame work exists only where a
    // subclass overrides it.
    SetUpdate ();
  }
  #endregion
  #region "BASE"
  protected virtual void
    SetStart(){
    // FlagStarted stays false while SetReset rebuilds the shared data and becomes true only at its
    // end.
    FlagStarted = false;
    SetReset ();
  }
  public virtual void
    SetReset(){
    // GameName is what GetGameRequirements and the random pickers look up or exclude, so it has to
    // be one of the GAMEITEM names that SetGameList adds.
    GameName = GAMEITEM_EVRETRA;
    // Order matters here: SetGamePref creates GamePref with the default gravity before
    // SetGlobalProperties reads it. On the very first run GamePref is still null, so calling
    // SetGlobalProperties earlier would leave gravity unchanged.
    SetGamePref ();
    // Rebuilds the static catalogue from scratch on every reset, which discards any run-time
    // changes made to GameList.
    SetGameList ();
    SetGlobalProperties ();
    FlagStarted = true;
  }
  protected virtual void
    SetUpdate(){
    SetGameObjects ();
  }
  /// <summary>
  /// Empty hook called each frame from SetUpdate; overriding it adds per-frame handling without
  /// touching Update.
  /// </summary>
  protected virtual void
    SetGameObjects(){
  }
  protected void
  SetMainMenu(){
    // Clearing the static queue makes the next GetRandomGame call refill and reshuffle it, so
    // going back to the menu starts a fresh shuffle round.
    RandomGames = null;
    Application.LoadLevel ("scene_evretra");
  }
  #endregion
  #region "COMMON"
  /// <summary>
  /// Moves a perspective camera along z so that, for a camera looking along +z, the visible width
  /// at the z = 0 plane is 9 world units on any aspect ratio. HeightSnap is the height that matches
  /// the screen's aspect at that width, and BaseZoom is the distance at which the vertical field of
  /// view spans it: height / (2 tan(FOV/2)). Example: 1080 × 1920 gives HeightSnap = 9 / 1080 ×
  /// 1920 = 16, and with a 60° FOV the result is 16 / (2 × tan 30°) ≈ 13.86, so z = -13.86; x and y
  /// are unchanged and the caller must assign the result.
  /// </summary>
  public static Vector3
    GetCameraByDisplaySize(Camera MyCamera){

    float WidthSnap = 9f;
    float HeightSnap = (WidthSnap / Screen.width * Screen.height);
    float BaseZoom = HeightSnap / (2.0f * Mathf.Tan(0.5f * MyCamera.fieldOfView * Mathf.Deg2Rad));
    Vector3 MyPosition = MyCamera.transform.position;
    MyPosition.z = -BaseZoom;
    return MyPosition;
  }
  /// <summary>
  /// Removes every active GameObject whose name begins with prefix, compared case-sensitively; for
  /// example "Enemy" also matches "Enemy(Clone)". FindObjectsOfType returns only active objects, so
  /// inactive ones survive. Destroy takes effect at the end of the frame, so the matched objects
  /// can still be found until then.
  /// </summary>
  protected void
    DestroyByPrefix(string prefix){
    var GameObjects = FindObjectsOfType<GameObject>();
    foreach (var MyObject in GameObjects) {
      if(MyObject.name.StartsWith(prefix)){
        Destroy (MyObject);
      }
    }
  }
  #endregion
  /// <summary>
  /// The GAMEITEM strings are the exact GameList keys and are compared with Equals, so spelling,
  /// case and spaces all matter. GAMEITEM_QUIT, GAMEITEM_LINKSHARE and GAMEITEM_MENUTWO are not
  /// added to GameList, so looking them up there finds no entry.
  /// </summary>
  public static string
    GAMEITEM_SOULSEARCH = "Soul Search";
  public static string
    GAMEITEM_EVRETRA = "EvreTra";
  public static string
    GAMEITEM_QUIT = "Quit";
  public static string
    GAMEITEM_LINKSHARE = "Share";
  public static string
    GAMEITEM_IANTHEGUARD = "Ian The Guard";
  public static string
    GAMEITEM_AIRCRAFTHOCKEY = "Aircraft Hockey";
  public static string
    GAMEITEM_SHELLEYINTINCANALLEY = "Shelley In Tin Can Alley";
  public static string
    GAMEITEM_MENUTWO = "Menu Two";
  /// <summary>
  /// Key of the random-playlist entry in GamePref, and also the PlayerPrefs key under which that
  /// flag is stored on the device.
  /// </summary>
  public static string
    GAMEPREF_RANDOMPLAYLIST = "randomplaylist";
  public static string
    PROPERTY_FIELDKEY = "fieldkey";
  public static string
    PROPERTY_FIELDVALUE = "fieldvalue";
  /// <summary>
  /// Booleans are stored as these strings inside the JSON, and checks compare against
  /// PROPERTY_VALUETRUE exactly, so any other text, "True" included, counts as false.
  /// </summary>
  public static string
    PROPERTY_VALUETRUE = "true";
  public static string
    PROPERTY_VALUEFALSE = "false";
  /// <summary>
  /// Key of a per-game object whose members are named after the PROPERTYVALUE_GAMEREQUIREMENTS
  /// strings, each set to PROPERTY_VALUETRUE when the game needs that capability.
  /// </summary>
  public static string
    PROPERTYKEY_GAMEREQUIREMENTS = "gamerequirements";
  public static string
    PROPERTYVALUE_GAMEREQUIREMENTSNETWORK = "Network";
  public static string
    PROPERTYVALUE_GAMEREQUIREMENTSLOCATION = "Location";
  public static string
    PROPERTYVALUE_GAMEREQUIREMENTSCAMERA = "Camera";
  public static string
    PROPERTYVALUE_GAMEREQUIREMENTSSTORAGE = "Storage";
  /// <summary>
  /// Key holding the Unity scene name that SetGameLoad passes to Application.LoadLevel.
  /// </summary>
  public static string
    PROPERTYKEY_GAMESCENE = "gamescene";
  public static string
    GAMEPREF_PHYSICSGRAVITY = "physicsgravity";
  public static string
    PROPERTYVALUE_GAMEREQUIREMENTSVIBRATE = "Vibrate";
  /// <summary>
  /// Key of the landing flag; only games whose flag equals PROPERTY_VALUETRUE enter the
  /// GetRandomGame shuffle.
  /// </summary>
  public static string
    PROPERTYKEY_GAMELANDING = "gamelanding";
  public static string
    GAMEITEM_SOULSEARCHSTREETVIEW = "Soul Search Streetview";
  public static string
    GAMEITEM_IANTHEGUARDSUBGAME = "Ian The Guard Subgame";
  public static string
    GAMEITEM_SHELLEYINTINCANALLEYGUESS = "Shelley In Tin Can Alley Guess";
  public static string
    GAMEITEM_POORMANSAERIALBOMB = "Poor Mans Aerial Bomb";
  /// <summary>
  /// Key of the display text, which SetGameList fills with the upper-cased game name unless a
  /// branch overrides it.
  /// </summary>
  public static string
    PROPERTYKEY_GAMELABEL = "gamelabel";
  public static string
    GAMEITEM_SEASONICZOOMER = "Sea Sonic Zoomer";
  public static string
    GAMEITEM_ICESKATINGTUXEDO = "Ice Skating Tuxedo";
  public static string
    GAMEITEM_DRIVEMYCAR = "Drive My Car";
  public static string
    GAMEITEM_QUICKGUN = "Quick Gun";
  public static string
    GAMEITEM_MINEPLANTING = "Mine Planting";
  /// <summary>
  /// Key of a per-game date kept as plain text; nothing in this class parses it, and two entries
  /// also carry a time of day.
  /// </summary>
  public static string
    PROPERTYKEY_GAMEDATE = "gamedate";
  public static string
    GAMEITEM_LOCKERCOMBO = "Locker Combo";
  public static string
    GAMEITEM_SOULSEARCHWEBCAMVIEW = "Soul Search Webcamview";
  public static string
    GAMEITEM_THETHE = "The The";
  public static string
    GAMEITEM_AMATEURDIVINGINSTRUCTOR = "Amateur Diving Instructor";
  public static string
    GAMEITEM_BELLRINGINGBUGGY = "Bell Ringing Buggy";
  public static string
    GAMEITEM_CLOBBERTHECLOWN = "Clobber The Clown";
  public static string
    GAMEITEM_EDDIESTEADY = "Eddie Steady";
  public static string
    GAMEITEM_FASTANDFOOLISH = "Fast And Foolish";
  public static string
    GAMEITEM_HICCUPHUNT = "Hiccup Hunt";
  public static string
    GAMEITEM_JOLLYZOMBIE = "Jolly Zombie";
  public static string
    GAMEITEM_GOODGHOST = "Good Ghost";
  public static string
    GAMEITEM_KYLEYOULITTLEEDUCATOR = "Kyle You Little Educator";
  public static string
    GAMEITEM_NOKNOW = "No Know";
  public static string
    GAMEITEM_OHGEE = "Oh Gee";
  public static string
    GAMEITEM_RUNNINGRUNNER = "Running Runner";
  public static string
    GAMEITEM_ZONEZERO = "Zone Zero";
  public static string
    PROPERTYVALUE_GAMEREQUIREMENTSMICROPHONE = "Microphone";
  public static string
    GAMEITEM_ROULETTESPORT = "Roulette Sport";
  public static string
    GAMEITEM_UNDERTHEUNIVERSE = "Under The Universe";
  public static string
    GAMEITEM_V = "V";
  public static string
    GAMEITEM_WHEELOFDEATHATCIRCUS = "Wheel Of Death At Circus";
  public static string
    GAMEITEM_XYLOPHONE = "Xylophone";
  public static string
    GAMEITEM_YESYOUARE = "Yes You Are";
  public static string
    GAMEITEM_BRAVEBRUCE = "Brave Bruce";
  public static string
    GAMEITEM_GAMEOFDRONE = "Game Of Drone";
  public static string
    PROPERTYVALUE_GAMEREQUIREMENTSSENSORS = "Sensors";
  public static string
    GAMEITEM_PROJECTUNIVERSE = "Project Universe";
  public static string
    GAMEITEM_CREATERAFT = "Create Raft";
  public static string
    GAMEITEM_CHEAPORFREE = "Cheap Or Free";
  public static string
    GAMEITEM_PAINTBALLSKIRMISH = "Paintball Skirmish";
  public static string
    GAMEITEM_ROULETTESPORTTWO = "Roulette Sport Two";
  public static string
    GAMEITEM_ZOOZOOMING = "Zoo Zooming";
  public static string
    GAMEITEM_CHALLENGINGCONTEST = "Challenging Contest";
  public static string
    GAMEITEM_MACHINEACROBATIC = "Machine Acrobatic";
  public static string
    GAMEITEM_LAIROFPASS = "Lair Of Pass";
  public static string
    GAMEITEM_PARACHUTEFUNCATCH = "Parachute Fun Catch";
  public static string
    GAMEITEM_SUPERSOURCORE = "Super Sour Core";
  /// <summary>
  /// Zero point for GetCurrentUnixTimestampMillis, fixed in UTC so the local time zone does not
  /// shift the result.
  /// </summary>
  private static readonly System.DateTime
    UnixEpoch = new System.DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

  protected bool
    FlagStarted {get; set;}
  
  /// <summary>
  /// Static, so every component and every loaded scene sees the same preferences; it is null until
  /// the first SetGamePref call and is replaced on each SetReset.
  /// </summary>
  public static JSONClass
    GamePref;
  /// <summary>
  /// Static catalogue keyed by GAMEITEM name, where each value is an object with the landing,
  /// label, scene, requirements and date members; null until the first SetGameList call.
  /// </summary>
  public static JSONClass
    GameList;
  protected string
    GameName {get; set;}
  /// <summary>
  /// Position used only by GetRandomGame3 to walk RandomGames, kept within 0 to RandomGames.Count -
  /// 1 by the modulo there.
  /// </summary>
  private static int
    CurrentGameIndex {get; set;}
  /// <summary>
  /// Static shuffle queue of game names that persists across scene loads, so the shuffle carries on
  /// from game to game. GetRandomGame pops from its end, GetRandomGame3 reads it by index, and
  /// SetMainMenu sets it to null.
  /// </summary>
  private static ArrayList
    RandomGames{get; set;}

  public bool
    FlagCheat;

    #region "LIB"
  /// <summary>
  /// Milliseconds elapsed since UnixEpoch on the system clock in UTC; the cast drops the fraction,
  /// so 1500.7 ms becomes 1500.
  /// </summary>
  public static long
    GetCurrentUnixTimestampMillis(){
    return (long)(System.DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
  }
  /// <summary>
  /// Upper-cases only the first character, using the current culture, and leaves the rest as given,
  /// so "zone zero" becomes "Zone zero". Null or empty input throws ArgumentException instead of
  /// returning a value.
  /// </summary>
  public static string
    FirstCharToUpper (string input)
  {
    if (string.IsNullOrEmpty(input)){
      throw new System.ArgumentException("ARGH!");
    }
    return input.Substring(0, 1).ToString().ToUpper() + input.Substring(1);
  }
  #endregion
  #region "CAUSE"
  /// <summary>
  /// Recreates GamePref with two keys, then fills them in a second pass. The playlist flag is read
  /// through GetGamePrefProperty, which falls back to PROPERTY_VALUETRUE when PlayerPrefs holds
  /// nothing, and gravity gets the default (0, -9.81, 0).
  /// </summary>
  protected void
    SetGamePref(){
    GamePref = JSON.Parse ("{}") as JSONClass;
    // The key has to exist before the loop below, because GetGamePrefProperty only finds keys that
    // are already in GamePref.
    GamePref [""+GAMEPREF_RANDOMPLAYLIST] = new JSONData ("");
    GamePref [""+GAMEPREF_PHYSICSGRAVITY] = JSON.Parse ("{}") as JSONClass;
    // The loop only changes values under keys it visits and adds members inside the nested gravity
    // object, never adding keys to GamePref itself.
    var PrefEnum = GamePref.GetEnumerator ();
    while (PrefEnum.MoveNext ()){
      string GamePrefKey = PrefEnum.Current.Key;
      if(GamePrefKey.Equals(GAMEPREF_RANDOMPLAYLIST)){
        // GetGamePrefProperty also writes the value it reads back into GamePref, so this
        // assignment stores the same text a second time.
        GamePref [""+GamePrefKey].Value = GetGamePrefProperty (""+GamePrefKey);
      }
      if (GamePrefKey.Equals (GAMEPREF_PHYSICSGRAVITY)) {
        GamePref [""+GamePrefKey] ["x"] = new JSONData (0f);
        // These three numbers become Physics.gravity in SetGlobalProperties; y = -9.81 pulls
        // objects downward.
        GamePref [""+GamePrefKey] ["y"] = new JSONData (-9.81f);
        GamePref [""+GamePrefKey] ["z"] = new JSONData (0f);
      }
    }
  }
  /// <summary>
  /// Builds the catalogue in two passes. The first adds an empty object for each of the 49 names in
  /// GameNames. The second writes the defaults for every key (landing on, label as the upper-cased
  /// name, empty scene, no requirements, empty date) and then runs the one branch whose name
  /// matches. Every listed name has such a branch setting its scene, so a new game needs both a
  /// GameNames line and a branch, or its scene stays empty.
  /// </summary>
  protected void
    SetGameList(){
    GameList = JSON.Parse ("{}") as JSONClass;
    // A repeated name would not add a second entry, since assigning an existing key replaces its
    // object.
    var GameNames = new []{
      ""+GAMEITEM_AIRCRAFTHOCKEY,
      ""+GAMEITEM_AMATEURDIVINGINSTRUCTOR,
      ""+GAMEITEM_BELLRINGINGBUGGY,
      ""+GAMEITEM_BRAVEBRUCE,
      ""+GAMEITEM_CHALLENGINGCONTEST,
      ""+GAMEITEM_CHEAPORFREE,
      ""+GAMEITEM_CLOBBERTHECLOWN,
      ""+GAMEITEM_CREATERAFT,
      ""+GAMEITEM_DRIVEMYCAR,
      ""+GAMEITEM_EDDIESTEADY,
      ""+GAMEITEM_FASTANDFOOLISH,
      ""+GAMEITEM_GAMEOFDRONE,
      ""+GAMEITEM_GOODGHOST,
      ""+GAMEITEM_HICCUPHUNT,
      ""+GAMEITEM_IANTHEGUARD,
      ""+GAMEITEM_IANTHEGUARDSUBGAME,
      ""+GAMEITEM_ICESKATINGTUXEDO,
      ""+GAMEITEM_JOLLYZOMBIE,
      ""+GAMEITEM_KYLEYOULITTLEEDUCATOR,
      ""+GAMEITEM_LAIROFPASS,
      ""+GAMEITEM_LOCKERCOMBO,
      ""+GAMEITEM_MACHINEACROBATIC,
      ""+GAMEITEM_MINEPLANTING,
      ""+GAMEITEM_NOKNOW,
      ""+GAMEITEM_OHGEE,
      ""+GAMEITEM_PAINTBALLSKIRMISH,
      ""+GAMEITEM_PARACHUTEFUNCATCH,
      ""+GAMEITEM_POORMANSAERIALBOMB,
      ""+GAMEITEM_PROJECTUNIVERSE,
      ""+GAMEITEM_QUICKGUN,
      ""+GAMEITEM_ROULETTESPORT,
      ""+GAMEITEM_ROULETTESPORTTWO,
      ""+GAMEITEM_RUNNINGRUNNER,
      ""+GAMEITEM_SEASONICZOOMER,
      ""+GAMEITEM_SHELLEYINTINCANALLEY,
      ""+GAMEITEM_SHELLEYINTINCANALLEYGUESS,
      ""+GAMEITEM_SOULSEARCH,
      ""+GAMEITEM_SOULSEARCHSTREETVIEW,
      ""+GAMEITEM_SOULSEARCHWEBCAMVIEW,
      ""+GAMEITEM_SUPERSOURCORE,
      ""+GAMEITEM_THETHE,
      ""+GAMEITEM_UNDERTHEUNIVERSE,
      ""+GAMEITEM_V,
      ""+GAMEITEM_WHEELOFDEATHATCIRCUS,
      ""+GAMEITEM_XYLOPHONE,
      ""+GAMEITEM_YESYOUARE,
      ""+GAMEITEM_ZONEZERO,
      ""+GAMEITEM_ZOOZOOMING,
      ""+GAMEITEM_EVRETRA
    };
    foreach (var GameName in GameNames) {
      GameList [""+GameName] = new JSONClass ();
    }
    // Second pass over the keys just added; each step writes only inside the per-game objects, not
    // into GameList's own key set.
    var GameEnum = GameList.GetEnumerator ();
    while (GameEnum.MoveNext ()) {
      string GameRootKey = GameEnum.Current.Key;


        // Each default is written first as a new JSONData and then given its value; the branches
        // below overwrite only the members they need.
        GameList [""+GameRootKey] [""+PROPERTYKEY_GAMELANDING] = new JSONData ("");
        GameList [""+GameRootKey] [""+PROPERTYKEY_GAMELANDING].Value = PROPERTY_VALUETRUE;
        GameList [""+GameRootKey] [""+PROPERTYKEY_GAMELABEL] = new JSONData ("");
        // Default label example: "Zone Zero" becomes "ZONE ZERO".
        GameList [""+GameRootKey] [""+PROPERTYKEY_GAMELABEL].Value = GameRootKey.ToUpper ();
        GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE] = new JSONData ("");
        GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "";
        // An empty object means no requirements, and GetGameRequirements then yields an empty JSON
        // array for that game.
        GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEREQUIREMENTS] = new JSONClass ();
        GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE] = new JSONData ("");
        GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "";
        if (GameRootKey.Equals (""+GAMEITEM_AIRCRAFTHOCKEY)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_aircrafthockey";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-16";
        }
        if (GameRootKey.Equals (""+GAMEITEM_IANTHEGUARD)) {
          // Requirement flags are added as members named after PROPERTYVALUE_GAMEREQUIREMENTS
          // constants, with the string PROPERTY_VALUETRUE converted implicitly to a JSON value.
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEREQUIREMENTS] [""+PROPERTYVALUE_GAMEREQUIREMENTSNETWORK] = PROPERTY_VALUETRUE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_iantheguard";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-10";
        }
        if (GameRootKey.Equals (""+GAMEITEM_IANTHEGUARDSUBGAME)) {
          // Setting landing to false keeps this entry out of the GetRandomGame shuffle; four
          // entries do this, namely the subgame, the guess game and the two alternative views.
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMELANDING].Value = PROPERTY_VALUEFALSE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_iantheguardsubgame";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-21";
        }
        if (GameRootKey.Equals (""+GAMEITEM_POORMANSAERIALBOMB)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_poormansaerialbomb";
          // This is the only branch that overrides the label, so the label can show an apostrophe
          // that the key lacks.
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMELABEL].Value = "Poor Man's Aerial Bomb".ToUpper ();
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-22";
        }
        if (GameRootKey.Equals (""+GAMEITEM_SHELLEYINTINCANALLEY)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_shelleyintincanalley";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-17";
        }
        if (GameRootKey.Equals (""+GAMEITEM_SHELLEYINTINCANALLEYGUESS)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMELANDING].Value = PROPERTY_VALUEFALSE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_shelleyintincanalleyguess";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-21";
        }
        if (GameRootKey.Equals (""+GAMEITEM_SOULSEARCH)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEREQUIREMENTS] [""+PROPERTYVALUE_GAMEREQUIREMENTSLOCATION] = PROPERTY_VALUETRUE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEREQUIREMENTS] [""+PROPERTYVALUE_GAMEREQUIREMENTSNETWORK] = PROPERTY_VALUETRUE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEREQUIREMENTS] [""+PROPERTYVALUE_GAMEREQUIREMENTSVIBRATE] = PROPERTY_VALUETRUE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEREQUIREMENTS] [""+PROPERTYVALUE_GAMEREQUIREMENTSCAMERA] = PROPERTY_VALUETRUE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_soulsearch";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-08";
        }
        if (GameRootKey.Equals (""+GAMEITEM_SOULSEARCHSTREETVIEW)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMELANDING].Value = PROPERTY_VALUEFALSE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_soulsearchstreetview";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-21";
        }
        if (GameRootKey.Equals (""+GAMEITEM_EVRETRA)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEREQUIREMENTS] [""+PROPERTYVALUE_GAMEREQUIREMENTSNETWORK] = PROPERTY_VALUETRUE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEREQUIREMENTS] [""+PROPERTYVALUE_GAMEREQUIREMENTSSTORAGE] = PROPERTY_VALUETRUE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_evretra";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-08";
        }
        if (GameRootKey.Equals (""+GAMEITEM_SEASONICZOOMER)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_seasoniczoomer";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-28";
        }
        if (GameRootKey.Equals (""+GAMEITEM_ICESKATINGTUXEDO)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_iceskatingtuxedo";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-11-29";
        }
        if (GameRootKey.Equals (""+GAMEITEM_DRIVEMYCAR)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_drivemycar";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-01";
        }
        if (GameRootKey.Equals (""+GAMEITEM_QUICKGUN)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_quickgun";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-04";
        }
        if (GameRootKey.Equals (""+GAMEITEM_MINEPLANTING)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_mineplanting";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-06";
        }
        if (GameRootKey.Equals (""+GAMEITEM_LOCKERCOMBO)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_lockercombo";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-07";
        }
        if (GameRootKey.Equals (""+GAMEITEM_SOULSEARCHWEBCAMVIEW)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMELANDING].Value = PROPERTY_VALUEFALSE;
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_soulsearchwebcamview";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-07";
        }
        if (GameRootKey.Equals (""+GAMEITEM_THETHE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_thethe";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-08";
        }
        if (GameRootKey.Equals (""+GAMEITEM_AMATEURDIVINGINSTRUCTOR)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_amateurdivinginstructor";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-09";
        }
        if (GameRootKey.Equals (""+GAMEITEM_BELLRINGINGBUGGY)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_bellringingbuggy";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-10";
        }
        if (GameRootKey.Equals (""+GAMEITEM_CLOBBERTHECLOWN)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_clobbertheclown";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-11";
        }
        if (GameRootKey.Equals (""+GAMEITEM_EDDIESTEADY)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_eddiesteady";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-13";
        }
        if (GameRootKey.Equals (""+GAMEITEM_FASTANDFOOLISH)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_fastandfoolish";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-14";
        }
        if (GameRootKey.Equals (""+GAMEITEM_HICCUPHUNT)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_hiccuphunt";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-17";
        }
        if (GameRootKey.Equals (""+GAMEITEM_JOLLYZOMBIE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_jollyzombie";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-20";
        }
        if (GameRootKey.Equals (""+GAMEITEM_GOODGHOST)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_goodghost";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-21";
        }
        if (GameRootKey.Equals (""+GAMEITEM_KYLEYOULITTLEEDUCATOR)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_kyleyoulittleeducator";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-23";
        }
        if (GameRootKey.Equals (""+GAMEITEM_NOKNOW)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_noknow";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-24";
        }
        if (GameRootKey.Equals (""+GAMEITEM_OHGEE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_ohgee";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-28";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEREQUIREMENTS] [""+PROPERTYVALUE_GAMEREQUIREMENTSMICROPHONE] = PROPERTY_VALUETRUE;
        }
        if (GameRootKey.Equals (""+GAMEITEM_RUNNINGRUNNER)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_runningrunner";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2014-12-29";
        }
        if (GameRootKey.Equals (""+GAMEITEM_ZONEZERO)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_zonezero";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-01-01";
        }
        if (GameRootKey.Equals (""+GAMEITEM_ROULETTESPORT)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_roulettesport";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-01-17";
        }
        if (GameRootKey.Equals (""+GAMEITEM_UNDERTHEUNIVERSE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_undertheuniverse";
          // These two dates carry a time of day and differ only by seconds; as plain strings they
          // are stored exactly as written.
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-01-18 00:00:01";
        }
        if (GameRootKey.Equals (""+GAMEITEM_V)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_v";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-01-18 00:00:02";
        }
        if (GameRootKey.Equals (""+GAMEITEM_WHEELOFDEATHATCIRCUS)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_wheelofdeathatcircus";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-01-21";
        }
        if (GameRootKey.Equals (""+GAMEITEM_XYLOPHONE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_xylophone";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-01-23";
        }
        if (GameRootKey.Equals (""+GAMEITEM_YESYOUARE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_yesyouare";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-01-24";
        }
        if (GameRootKey.Equals (""+GAMEITEM_BRAVEBRUCE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_bravebruce";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-01-26";
        }
        if (GameRootKey.Equals (""+GAMEITEM_GAMEOFDRONE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_gameofdrone";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-01";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEREQUIREMENTS] [""+PROPERTYVALUE_GAMEREQUIREMENTSSENSORS] = PROPERTY_VALUETRUE;
        }
        if (GameRootKey.Equals (""+GAMEITEM_PROJECTUNIVERSE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_projectuniverse";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-03";
        }
        if (GameRootKey.Equals (""+GAMEITEM_CREATERAFT)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_createraft";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-04";
        }
        if (GameRootKey.Equals (""+GAMEITEM_CHEAPORFREE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_cheaporfree";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-07";
        }
        if (GameRootKey.Equals (""+GAMEITEM_PAINTBALLSKIRMISH)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_paintballskirmish";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-08";
        }
        if (GameRootKey.Equals (""+GAMEITEM_ROULETTESPORTTWO)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_roulettesporttwo";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-10";
        }
        if (GameRootKey.Equals (""+GAMEITEM_ZOOZOOMING)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_zoozooming";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-12";
        }
        if (GameRootKey.Equals (""+GAMEITEM_CHALLENGINGCONTEST)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_challengingcontest";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-15";
        }
        if (GameRootKey.Equals (""+GAMEITEM_MACHINEACROBATIC)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_machineacrobatic";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-17";
        }
        if (GameRootKey.Equals (""+GAMEITEM_LAIROFPASS)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_lairofpass";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-18";
        }
        if (GameRootKey.Equals (""+GAMEITEM_PARACHUTEFUNCATCH)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_parachutefuncatch";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-21";
        }
        if (GameRootKey.Equals (""+GAMEITEM_SUPERSOURCORE)) {
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMESCENE].Value = "scene_supersourcore";
          GameList [""+GameRootKey] [""+PROPERTYKEY_GAMEDATE].Value = "2015-02-22";
        }
    }
  }
  /// <summary>
  /// Returns the requirement names of the current GameName whose flag is PROPERTY_VALUETRUE,
  /// serialized as a JSON array string; for the GAMEITEM_EVRETRA entry the array holds Network and
  /// Storage. When GameList, the game entry or its requirements object is missing, it returns an
  /// empty string, which differs from the empty array returned for a game with no flags.
  /// </summary>
  protected string
    GetGameRequirements(){
    string result = string.Empty;
    if (GameList == null) {
      return result;
    }
    // SimpleJSON's indexer on a missing key yields a placeholder that compares equal to null, and
    // these checks rely on that.
    if(GameList[""+GameName] == null){
      return result;
    }
    if (GameList [""+GameName] [""+PROPERTYKEY_GAMEREQUIREMENTS] == null) {
      return result;
    }
    JSONNode GameRequirementArray = JSON.Parse ("[]");
    // The cast expects the requirements member to be a JSONClass, which SetGameList creates for
    // every listed game.
    var RequirementEnum = (GameList ["" + GameName] [""+PROPERTYKEY_GAMEREQUIREMENTS] as JSONClass).GetEnumerator ();
    while (RequirementEnum.MoveNext ()) {
      string RequirementKey = RequirementEnum.Current.Key;
      if (GameList [""+GameName] [""+PROPERTYKEY_GAMEREQUIREMENTS] [""+RequirementKey].Value.Equals(PROPERTY_VALUETRUE)) {
        GameRequirementArray.Add (""+RequirementKey);
      }
    }
    result = GameRequirementArray.ToString ();
    return result;
  }
  /// <summary>
  /// Draws one index into GameList and walks the enumerator to it. If the key at that index is
  /// GAMEITEM_EVRETRA or the current GameName, the walk runs on to the end without taking another
  /// name, and GAMEITEM_EVRETRA is returned. With 49 entries and GameName listed, that fallback has
  /// a chance of 2 in 49.
  /// </summary>
  protected string
    GetRandomGame1(){
    string result = GAMEITEM_EVRETRA;
    ArrayList GameNames = new ArrayList ();
    GameNames.Add (GAMEITEM_EVRETRA);
    GameNames.Add (GameName);
    var GameEnum = GameList.GetEnumerator ();
    int RandomCheck = Random.Range (0, GameList.Count);
    int RandomCount = 0;
    while (GameEnum.MoveNext ()) {
      if (RandomCount != RandomCheck) {
        RandomCount++;
        continue;
      }
      string CurrentGameName = GameEnum.Current.Key;
      if (GameNames.Contains(""+CurrentGameName)) {
        RandomCount++;
        continue;
      }
      result = CurrentGameName;
      RandomCount++;
      break;
    }
    return result;
  }
  /// <summary>
  /// Collects every key except GAMEITEM_EVRETRA and the current GameName, then picks one uniformly
  /// with a second Random.Range; the first RandomCheck and RandomCount do not affect the result.
  /// With 49 entries and GameName listed, 47 candidates remain, and an empty candidate list makes
  /// the index lookup throw ArgumentOutOfRangeException.
  /// </summary>
  protected string
    GetRandomGame2(){
    string result = GAMEITEM_EVRETRA;
    ArrayList Games = new ArrayList ();
    ArrayList BlackList = new ArrayList ();
    BlackList.Add (GAMEITEM_EVRETRA);
    BlackList.Add (GameName);
    var GameEnum = GameList.GetEnumerator ();
    int RandomCheck = Random.Range (0, GameList.Count);
    int RandomCount = 0;
    while (GameEnum.MoveNext ()) {
      string CurrentGameName = GameEnum.Current.Key;
      if (BlackList.Contains(""+CurrentGameName)) {
        RandomCount++;
        continue;
      }
      Games.Add (CurrentGameName);
      RandomCount++;
    }
    RandomCheck = Random.Range (0, Games.Count);
    result = (Games[RandomCheck] as string);
    return result;
  }
  /// <summary>
  /// Uses DefaultGame as given unless the playlist preference equals PROPERTY_VALUETRUE, in which
  /// case GetRandomGame replaces it. The chosen name must be a GameList key, because its scene
  /// member is what SetDelayedScene loads after DelaySeconds. The coroutine runs on this component,
  /// so destroying or deactivating its GameObject before the delay ends stops the load.
  /// </summary>
  protected void
    SetGameLoad(string DefaultGame, float DelaySeconds){
    string nameSceneToLoad;
    string nameGameSelected = DefaultGame;
    // This reads the in-memory value that SetGamePref loaded from PlayerPrefs; with nothing saved
    // it is PROPERTY_VALUETRUE, so shuffle play is on by default.
    if (GamePref[""+GAMEPREF_RANDOMPLAYLIST].Value.Equals(""+PROPERTY_VALUETRUE)) {
      nameGameSelected = GetRandomGame ();
    }
    nameSceneToLoad = GameList [""+nameGameSelected] [""+PROPERTYKEY_GAMESCENE].Value;
    StartCoroutine (SetDelayedScene (""+nameSceneToLoad, DelaySeconds));
  }
  /// <summary>
  /// Updates only a key that already exists in GamePref; an unknown key is ignored because the loop
  /// never matches it. For the playlist key the value is also saved to PlayerPrefs and read back
  /// through GetGamePrefProperty, so GamePref ends up holding exactly what PlayerPrefs returns.
  /// </summary>
  protected void
    SetGamePrefProperty(string propKey, string propValue){
    var GamePrefEnum = GamePref.GetEnumerator ();
    while (GamePrefEnum.MoveNext ()){
      string GamePrefKey = GamePrefEnum.Current.Key;
      if(GamePrefKey.Equals(""+propKey)){
        GamePref[""+GamePrefKey].Value = ""+propValue;
        if(GamePrefKey.Equals(GAMEPREF_RANDOMPLAYLIST)){
          // PlayerPrefs.SetString changes the value in memory at once; Unity writes it to disk on
          // quit or on PlayerPrefs.Save.
          PlayerPrefs.SetString (GamePrefKey, ""+propValue);
          GamePref[""+GamePrefKey].Value = GetGamePrefProperty (propKey);
        }
        break;
      }
    }
  }
  /// <summary>
  /// Returns the current text of a GamePref key, or an empty string when the key is absent. For the
  /// playlist key the value comes from PlayerPrefs instead, defaulting to PROPERTY_VALUETRUE, and
  /// is copied into GamePref, so the stored preference takes precedence over the in-memory one.
  /// </summary>
  protected string
    GetGamePrefProperty(string propKey){
    string result = string.Empty;
    var GamePrefEnum = GamePref.GetEnumerator ();
    while (GamePrefEnum.MoveNext ()){
      string GamePrefKey = GamePrefEnum.Current.Key;
      if(GamePrefKey.Equals(""+propKey)){
        result = GamePref[""+GamePrefKey].Value;
        if(GamePrefKey.Equals(GAMEPREF_RANDOMPLAYLIST)){
          result = PlayerPrefs.GetString (GamePrefKey, PROPERTY_VALUETRUE);
          GamePref[""+GamePrefKey].Value = result;
        }
        break;
      }
    }
    return result;
  }
  /// <summary>
  /// Copies the gravity preference into the scene-wide Physics.gravity each time SetReset runs,
  /// which with the defaults is (0, -9.81, 0). Nothing changes when GamePref is null or has no
  /// gravity entry.
  /// </summary>
  private void
    SetGlobalProperties(){
    if (GamePref == null) {
      return;
    }
    string keyPhysicsGravity = GAMEPREF_PHYSICSGRAVITY;
    if (GamePref [""+keyPhysicsGravity] != null) {
      Physics.gravity = new Vector3 (GamePref [""+keyPhysicsGravity] ["x"].AsFloat, GamePref [""+keyPhysicsGravity] ["y"].AsFloat, GamePref [""+keyPhysicsGravity] ["z"].AsFloat);
    }
  }
  /// <summary>
  /// Walks RandomGames by CurrentGameIndex instead of popping from it. Whenever the index is a
  /// multiple of the queue length, a fresh shuffle of every key except GAMEITEM_EVRETRA replaces
  /// the queue; the name at the index is then returned and the index advances modulo the length.
  /// Example with 48 names: calls 1 to 48 return one shuffle in order, the index wraps to 0, and
  /// call 49 reshuffles. Unlike GetRandomGame, it ignores the landing flag.
  /// </summary>
  protected string
  GetRandomGame3(){
    string result = GAMEITEM_EVRETRA;
    ArrayList Blacklist = new ArrayList ();
    Blacklist.Add (GAMEITEM_EVRETRA);
    ArrayList Games = new ArrayList ();
    var GameEnum = GameList.GetEnumerator ();
    while (GameEnum.MoveNext ()) {
      string CurrentGameName = GameEnum.Current.Key;
      if (Blacklist.Contains (""+CurrentGameName)) {
        continue;
      }
      Games.Add (CurrentGameName);
    }
    if (RandomGames == null) {
      RandomGames = (Games.Clone () as ArrayList);
    }
    SetRandomGamesCurrentIndex ();
    if (CurrentGameIndex % RandomGames.Count == 0) {
      ArrayList RandomGamesTemp = new ArrayList ();
      while (Games.Count > 0) {
        int RandomCheck = Random.Range (0, Games.Count);
        RandomGamesTemp.Add (Games [RandomCheck]);
        Games.RemoveAt (RandomCheck);
      }
      RandomGames = (RandomGamesTemp.Clone () as ArrayList);
    }
    if (RandomGames != null) {
      result = RandomGames [CurrentGameIndex] as string;
      CurrentGameIndex = (CurrentGameIndex + 1) % RandomGames.Count;
    }
    return result;
  }
  /// <summary>
  /// Waits DelayedSeconds of scaled game time, so a Time.timeScale of 0 holds the load back
  /// indefinitely, then loads the scene by name.
  /// </summary>
  protected IEnumerator
    SetDelayedScene(string SceneName, float DelayedSeconds){
    yield return new WaitForSeconds (DelayedSeconds);
    Application.LoadLevel (""+SceneName);
    yield return null;
  }
  /// <summary>
  /// Looks for GameName in RandomGames. When it is absent, the method picks a random index, and if
  /// GameName starts with the name found there, it moves one step forward or back at random with
  /// wraparound. For example, if GameName is GAMEITEM_SOULSEARCHSTREETVIEW and the drawn entry is
  /// GAMEITEM_SOULSEARCH, the prefix matches and the index moves to a neighbour; with 10 entries,
  /// stepping back from 0 gives (0 + 10 - 1) % 10 = 9.
  /// </summary>
  private void
  SetRandomGamesCurrentIndex1(){
    int CurrentGameIndex = 0;
    CurrentGameIndex = RandomGames.IndexOf (""+GameName);
    if (CurrentGameIndex < 0) {
      CurrentGameIndex = Random.Range(0, RandomGames.Count);
      string CurrentGameName = (RandomGames[CurrentGameIndex] as string);
      if (GameName.StartsWith (""+CurrentGameName)) {
        // Random.Range with int bounds excludes the upper bound, so it returns 0 or 1 and each
        // direction has even odds.
        bool AddUp = ((Random.Range (0, 2) % 2) == 0);
        if (AddUp) {
          CurrentGameIndex = (CurrentGameIndex + 1) % RandomGames.Count;
        } else {
          CurrentGameIndex = (CurrentGameIndex + RandomGames.Count - 1) % RandomGames.Count;
        }
      }
    }
  }
  private void
  SetRandomGamesCurrentIndex(){
  }
  /// <summary>
  /// Shuffle play. When the queue is empty, it is filled with every landing game except EvreTra
  /// in random order, and then one name is popped from the end. If no game qualifies, EvreTra
  /// is returned. The game being played now can be drawn again.
  /// </summary>
  protected string
    GetRandomGame(){
    string result = GAMEITEM_EVRETRA;
    if (RandomGames == null) {
      RandomGames = new ArrayList ();
    }
    // The queue is refilled only when it is empty, so no name repeats within a round. With the
    // current catalogue a round is 49 - 1 - 4 = 44 games: all keys minus GAMEITEM_EVRETRA and the
    // four non-landing entries.
    if (RandomGames.Count <= 0) {
      ArrayList Blacklist = new ArrayList ();
      Blacklist.Add (GAMEITEM_EVRETRA);
      ArrayList Games = new ArrayList ();
      var GameEnum = GameList.GetEnumerator ();
      while (GameEnum.MoveNext ()) {
        string CurrentGameName = GameEnum.Current.Key;
        if (Blacklist.Contains (""+CurrentGameName)) {
          continue;
        }
        // These guards skip entries that have no object or no landing member; entries built by
        // SetGameList always have both.
        if (GameList [""+CurrentGameName] == null) {
          continue;
        }
        if ( GameList [""+CurrentGameName] [""+PROPERTYKEY_GAMELANDING] == null) {
          continue;
        }
        if ( GameList [""+CurrentGameName] [""+PROPERTYKEY_GAMELANDING].Value == null) {
          continue;
        }
        if ( !GameList [""+CurrentGameName] [""+PROPERTYKEY_GAMELANDING].Value.Equals(PROPERTY_VALUETRUE)) {
          continue;
        }
        Games.Add (CurrentGameName);
      }
      ArrayList RandomGamesTemp = new ArrayList ();
      // Draws without replacement, moving one random element into RandomGamesTemp at each step,
      // which makes every order equally likely; for 3 games that is 3 × 2 × 1 = 6 orders.
      while (Games.Count > 0) {
        int RandomCheck = Random.Range (0, Games.Count);
        RandomGamesTemp.Add (Games [RandomCheck]);
        Games.RemoveAt (RandomCheck);
      }
      RandomGames = (RandomGamesTemp.Clone () as ArrayList);
    }
    if (RandomGames != null && RandomGames.Count > 0) {
      // Popping from the end needs no shifting of the ArrayList, and it is as random as any other
      // position because the order was shuffled.
      result = RandomGames [RandomGames.Count - 1] as string;
      RandomGames.RemoveAt (RandomGames.Count - 1);
    }
    // Logs the names still queued after the pop.
    SetRandomGamesDebug ();
    return result;
  }
  /// <summary>
  /// Writes one log line made of the method name from stack frame 0 (this method itself), the Unix
  /// time in milliseconds, and the queued names, each preceded by a comma, for example ",A,B" for
  /// two names. RandomGames must not be null here; GetRandomGame creates it before calling.
  /// </summary>
  protected void
    SetRandomGamesDebug(){
    string RandomGamesString = string.Empty;
    for (int i = 0; i < RandomGames.Count; i++) {
      RandomGamesString = RandomGamesString + ","+(RandomGames[i] as string);
    }
    Debug.Log (""+new System.Diagnostics.StackTrace().GetFrame(0).GetMethod()+" "+GetCurrentUnixTimestampMillis()+" "+RandomGamesString);
  }
  #endregion
}
