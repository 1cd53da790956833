// The start: it does Unity's part for the game's scripts. Each scene is built in code, holding only
// what the scripts look up or a player presses; commands read from standard input are played one a
// line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UI = UnityEngine.UI;

/// <summary>
/// Drives the game from text: it builds each scene in code, turns input lines into touches, tilts,
/// clicks, moves and state dumps, and runs frames between them. All its state is static and
/// outlives scene loads, except buttons, which each load refills.
/// </summary>
public static class Program {
  /// <summary>The buttons of the scene now loaded, each with what its onClick calls.</summary>
  static readonly List<(GameObject button, Action onClick)> buttons = new List<(GameObject, Action)>();
  /// <summary>
  /// These four sprites are shared by every sound and music toggle ever built. The sprite name Show
  /// prints for a toggle's image therefore tells which of the four MusicControl chose.
  /// </summary>
  static readonly Sprite musicOn = new Sprite { name = "Music On" }, musicOff = new Sprite { name = "Music Off" };
  static readonly Sprite soundOn = new Sprite { name = "Sound On" }, soundOff = new Sprite { name = "Sound Off" };

  public static void Main() {
    // Floats joined into output strings, such as Time.timeScale in Show, then print with a dot
    // whatever the machine's locale.
    CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
    Start();
    // Plays one command per line until standard input ends, when ReadLine gives null.
    string line;
    while ((line = Console.ReadLine()) != null) Play(line);
  }

  /// <summary>Registers a builder for each scene and opens mainMenu.</summary>
  public static void Start() {
    var builders = new (string, Action)[] {
      ("mainMenu", MainMenu), ("help", Help), ("main", Tank), ("gameOver", GameOver),
      ("leaderboard", Leaderboard), ("leaderboardTimeAttack", LeaderboardTimeAttack) };
    // Engine calls this wrapper on each load. The buttons list then holds only the buttons of the
    // scene now loaded and does not grow with each visit.
    foreach (var (name, build) in builders) Engine.scenes[name] = () => { buttons.Clear(); build(); };
    UnityEngine.SceneManagement.SceneManager.LoadScene("mainMenu");
    // LoadScene only marks mainMenu as next. The first engine frame runs on an empty scene and
    // ends by building mainMenu. Frame then runs that scene's first frame, in which its scripts
    // get Start and Update.
    Frame();
  }

  /// <summary>Runs a frame; a scene it loads gets its first frame too, as a player first sees it.</summary>
  static void Frame() {
    // Only one extra frame is run. A scene that asks for another load during its first frame is
    // built at the end of that frame, but its own Start waits for the next command that runs
    // frames.
    if (Engine.Frame()) Engine.Frame();
  }

  public static void Play(string line) {
    // Runs of spaces count as one, so a line of only spaces is ignored like an empty one.
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (word.Length == 0) return;
    // A failing line is reported and skipped, and play goes on with the next line. It can fail by
    // a missing word, a number that does not parse, or no active button with the name. Exceptions
    // thrown inside scripts' messages are printed by Engine.Send instead.
    try {
      switch (word[0]) {
        case "frames":
          // Each frame adds 0.02 times Time.timeScale to Time.time. So frames 50 is one second of
          // game time at scale 1, and no time at all while timeScale is 0.
          for (int n = int.Parse(word[1]); n > 0; n--) Frame();
          break;
        case "touch":
          // touch x y n holds a finger at one point for n frames: Began on the first, Stationary
          // after. For example, touch -1.5 -4 3 gives Began, Stationary, Stationary on the Left
          // Button's box, since screen and world points are the same here.
          for (int n = 0; n < int.Parse(word[3]); n++) {
            TouchPhase phase = n == 0 ? TouchPhase.Began : TouchPhase.Stationary;
            Input.touches = new[] { new Touch { phase = phase, position = new Vector2(Number(word[1]), Number(word[2])) } };
            Frame();
          }
          // Clears the finger so later frames see no touch; an n of 0 does only this.
          Input.touches = new Touch[0];
          break;
        case "tilt":
          // The tilt stays until the next tilt command; only its x is set.
          Input.acceleration = new Vector3(Number(word[1]), 0, 0);
          break;
        case "click":
          // Rejoining the words lets a name hold spaces, as in click Time Attack.
          string name = string.Join(" ", word.Skip(1));
          // Only a button whose object is in the scene and active in the hierarchy can be clicked.
          // A hidden button, or one under a hidden parent, fails with no match. When several
          // match, the first one built wins.
          buttons.First(b => b.button.name == name && Engine.Objects.Contains(b.button)).onClick();
          // This frame lets a load the click asked for take effect, and Frame then gives that
          // scene its first frame too.
          Frame();
          break;
        case "move":
          // The index is the ring's place in Rings(), counting big and small rings alike. The z
          // coordinate is kept; only x and y change.
          Transform ring = Rings()[int.Parse(word[1])].transform;
          ring.position = new Vector3(Number(word[2]), Number(word[3]), ring.position.z);
          break;
        case "ad":
          // The word must be a ShowResult name in its exact case, such as Finished. It readies one
          // video for the next Show.
          Advertisement.Load(Enum.Parse<ShowResult>(word[1]));
          break;
        case "show":
          Show();
          break;
        default:
          throw new FormatException("no such command");
      }
    } catch (Exception e) {
      Console.WriteLine("Can't play \"" + line + "\": " + e.Message);
    }
  }

  static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

  /// <summary>
  /// Big and small rings both carry a ColourChooser, so both are listed, active ones only, in the
  /// order they joined the scene.
  /// </summary>
  public static List<GameObject> Rings() => Engine.Objects.Where(g => g.GetComponent(typeof(ColourChooser)) != null).ToList();

  /// <summary>
  /// Prints the scene name and time scale, then every active text and image, then each ring, then
  /// each playing audio source.
  /// </summary>
  static void Show() {
    Console.WriteLine("Scene " + Engine.sceneName + ", time scale " + Time.timeScale);
    foreach (GameObject g in Engine.Objects) {
      if (g.GetComponent(typeof(UI.Text)) is UI.Text text) Console.WriteLine("Text " + g.name + ": \"" + text.text + "\" " + text.color);
      if (g.GetComponent(typeof(UI.Image)) is UI.Image image) Console.WriteLine("Image " + g.name + ": " + image.sprite?.name);
    }
    List<GameObject> rings = Rings();
    for (int n = 0; n < rings.Count; n++) {
      GameObject g = rings[n];
      Rigidbody2D body = (Rigidbody2D)g.GetComponent(typeof(Rigidbody2D));
      // A ring counts as big when it has a Rigidbody2D; the small-ring prefab is built without
      // one.
      string motion = body == null ? "small" : "big, velocity " + body.velocity + ", spin " + body.angularVelocity;
      // The ring prefab, the small prefab and the live ring all get a Renderer, so this cast finds
      // one on each ring.
      Color colour = ((Renderer)g.GetComponent(typeof(Renderer))).material.color;
      Console.WriteLine("Ring " + n + " " + g.name + " " + g.tag + " at " + g.transform.position + ", " + motion + ", colour " + colour);
    }
    foreach (GameObject g in Engine.Objects) {
      if (g.GetComponent(typeof(AudioSource)) is AudioSource source && source.isPlaying) Console.WriteLine("Playing " + g.name);
    }
  }

  /// <summary>
  /// The parent is set before the position, and Transform.position is in world space, so x and y
  /// are world coordinates. For example, Sword Fish 1, made at (-1, 1) under Sword Fish at (0, 1),
  /// keeps (-1, 0) as its offset.
  /// </summary>
  static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0) {
    GameObject go = new GameObject(name) { tag = tag };
    go.transform.parent = parent?.transform;
    go.transform.position = new Vector3(x, y, 0);
    return go;
  }

  static UI.Text Text(string name, string text = "", string tag = "Untagged") {
    UI.Text t = Make(name, tag).AddComponent<UI.Text>();
    t.text = text;
    return t;
  }

  /// <summary>
  /// The actions run in the order given. The tank's Save button therefore shows the display box,
  /// then saves, then plays the click.
  /// </summary>
  static GameObject Button(GameObject go, params Action[] onClick) {
    buttons.Add((go, () => { foreach (Action a in onClick) a(); }));
    return go;
  }

  /// <summary>A button whose label is its name.</summary>
  static GameObject Button(string name, string tag, params Action[] onClick) => Button(Text(name, name, tag).gameObject, onClick);

  /// <summary>What every scene with a UIControl holds: the control and the "Game Saved" and "Milestone" notices.</summary>
  static UIControl Canvas(GameObject holder) {
    // The notices are made here, ahead of the rest of the scene.
    foreach (string name in new[] { "Game Saved", "Milestone" }) Text(name, name).gameObject.AddComponent<GameSaved>();
    return holder.AddComponent<UIControl>();
  }

  /// <summary>
  /// Each scene that calls this gets its own Click Sound object. The returned action is bound to
  /// its PlayAudio, whose audioSource is set before any click can run it.
  /// </summary>
  static Action ClickSound() {
    PlayAudio click = Make("Click Sound").AddComponent<PlayAudio>();
    click.audioSource = click.gameObject.AddComponent<AudioSource>();
    return click.PlayAudi;
  }

  static void Music() {
    GameObject music = Make("Music Player");
    music.AddComponent<AudioSource>();
    music.AddComponent<MusicPlayer>();
  }

  static MusicControl Toggle(string name) {
    GameObject go = Make(name);
    // Show reports a toggle's state through this Image's sprite.
    go.AddComponent<UI.Image>();
    MusicControl toggle = go.AddComponent<MusicControl>();
    toggle.musicOn = musicOn; toggle.musicOff = musicOff;
    toggle.soundOn = soundOn; toggle.soundOff = soundOff;
    return toggle;
  }

  static void MainMenu() {
    UIControl ui = Canvas(Make("Canvas"));
    Action click = ClickSound();
    Button("Play", "MainMenu", ui.GoToSubMenu, click);
    Button("Leaderboard", "MainMenu", ui.GoToLeaderboard, click);
    Button("Help", "MainMenu", ui.GoToHelp, click);
    Button("Endless", "SubMenu", ui.PlayEndless, click);
    Button("Time Attack", "SubMenu", ui.PlayTimeAttack, click);
    Button("Back", "SubMenu", ui.ReturnToMainMenu, click);
    // These are clicked by object name: click Sound or click Music.
    MusicControl sound = Toggle("Sound"), music = Toggle("Music");
    Button(sound.gameObject, sound.ToggleSounds, click);
    Button(music.gameObject, music.ToggleMusic, click);
    Music();
  }

  static void Help() {
    UIControl ui = Canvas(Make("Canvas"));
    Button("Continue", "Untagged", ui.LeaveHelp);
  }

  /// <summary>
  /// Builds a big ring at (0, -1), tagged OffSwordFish, with a trigger child.
  /// </summary>
  static GameObject Ring() {
    GameObject ring = Make("Ring", "OffSwordFish", null, 0, -1);
    ring.AddComponent<Rigidbody2D>();
    ring.AddComponent<AudioSource>();
    ring.AddComponent<Renderer>();
    ring.AddComponent<ColourChooser>();
    ring.AddComponent<BubbleControl>().bubbleForce = 5;
    // Middle is made at world (0, -1) under the ring at (0, -1). Its 0.2 by 0.2 trigger box
    // therefore sits on the ring's centre and follows the ring when it moves.
    BoxCollider2D middle = Make("Middle", "Untagged", ring, 0, -1).AddComponent<BoxCollider2D>();
    middle.isTrigger = true;
    middle.size = new Vector2(0.2f, 0.2f);
    middle.gameObject.AddComponent<MiddleDetector>();
    return ring;
  }

  /// <summary>The scene "main": the tank with its water, fish, buttons and rings.</summary>
  static void Tank() {
    // The prefabs are built like live objects and then taken out along with their children. No
    // frame updates them, and no Find or tag search reaches them. Load wakes only objects still in
    // the scene, so the prefabs never get Awake either.
    GameObject ringPrefab = Ring(), smallPrefab = Make("Small Ring");
    Engine.TakeOut(ringPrefab);
    smallPrefab.AddComponent<Renderer>();
    smallPrefab.AddComponent<ColourChooser>();
    smallPrefab.AddComponent<BackgroundFloor>();
    Engine.TakeOut(smallPrefab);

    GameObject water = Make("Water", "Water");
    water.AddComponent<BuoyancyEffector2D>();
    water.AddComponent<WaterFlow>();
    GameObject fish = Make("Sword Fish", "Untagged", null, 0, 1);
    Make("Sword Fish 1", "Untagged", fish, -1, 1).AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1.5f);
    Make("Sword Fish 2", "Untagged", fish, 1, 1).AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1.5f);
    foreach (var (name, x) in new[] { ("Left Button", -1.5f), ("Right Button", 1.5f) }) {
      GameObject button = Make(name, "Button", null, x, -4);
      // Layer 5 sets the two buttons apart from everything else, which stays on layer 0, for any
      // layer rule Physics2D is given.
      button.layer = 5;
      button.AddComponent<BoxCollider2D>();
    }
    // This is the one live ring the tank starts with; the ring prefab came from the same builder.
    Ring();

    GameObject controller = Make("Game Controller", "GameController");
    controller.AddComponent<ButtonCheck>();
    Instantiator instantiator = controller.AddComponent<Instantiator>();
    instantiator.ring = ringPrefab;
    instantiator.ringSmall = smallPrefab;
    ModeControl endless = controller.AddComponent<ModeControl>();
    endless.ringPrefab = ringPrefab;
    endless.timeIcon = Make("Time Icon");
    endless.scoreIcon = Make("Score Icon");
    // Canvas puts UIControl on the controller itself, next to the other controller scripts.
    UIControl ui = Canvas(controller);
    StoreRings store = controller.AddComponent<StoreRings>();
    RewardedAdControl rewardedAd = controller.AddComponent<RewardedAdControl>();
    controller.AddComponent<IgnoreCollisions>();

    Action click = ClickSound();
    // Find sees Milestone only because Canvas has already made it, active, a few lines above.
    Text("Score").gameObject.AddComponent<ScoreControl>().milestone = GameObject.Find("Milestone");
    Text("Time").gameObject.AddComponent<TimeControl>();
    Text("Rings Left").gameObject.AddComponent<RingsRemaining>();
    Text("Saves").gameObject.AddComponent<SaveNumber>();
    GameObject box = Text("Display Box").gameObject;
    box.AddComponent<DisplayBoxController>();
    // Watch and Close are children of Display Box, so they can be clicked only while it is active.
    Button("Watch", "Untagged", rewardedAd.ShowRewardedAd, click).transform.parent = box.transform;
    Button("Close", "Untagged", ui.CloseDisplayBox, click).transform.parent = box.transform;
    Button("Pause", "HideOnPaused", ui.TogglePausing, click);
    Button("Resume", "ShowOnPaused", ui.TogglePausing, click);
    Button("Restart", "ShowOnPaused", ui.RestartLevel, click);
    Button("Menu", "ShowOnPaused", ui.GoToMainMenu, click);
    Button("Save", "EndlessButton", ui.DisplayBox, store.Save, click);
    Button("New Ring", "EndlessButton", endless.CreateRing, click);
    Button("Bin Ring", "EndlessButton", endless.BinRing, click);
    Music();
  }

  static void GameOver() {
    UIControl ui = Canvas(Make("Canvas"));
    Text("Time Taken").gameObject.AddComponent<ShortestTimeControl>();
    Make("Ads").AddComponent<AdControl>();
    Button("Restart", "Untagged", ui.RestartLevel);
    Button("Menu", "Untagged", ui.GoToMainMenu);
  }

  static void Leaderboard() {
    UIControl ui = Canvas(Make("Canvas"));
    Text("Endless Score").gameObject.AddComponent<EndlessScore>();
    Button("Time Attack", "Untagged", ui.GoToTimeAttack);
    Button("Menu", "Untagged", ui.GoToMainMenu);
  }

  static void LeaderboardTimeAttack() {
    UIControl ui = Canvas(Make("Canvas"));
    Text("Shortest Time").gameObject.AddComponent<ShortestTimeControl>();
    Button("Back", "Untagged", ui.GoToLeaderboard);
    Button("Menu", "Untagged", ui.GoToMainMenu);
  }
}
