/*
 * Drives the game through text commands passed to Program.Play, such as clicks on named objects,
 * moves of rings by index, touches, tilts, ad outcomes and frame steps, then checks scene names,
 * UI texts, saved PlayerPrefs and physics values. The constructor wipes saved prefs, resets static
 * fields in the game's assembly, resets the engine and starts the program, so each test begins at
 * the start scene. Helpers look objects up by name and read their components. Parallel runs are
 * disabled because every test shares the same static state and engine.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using UI = UnityEngine.UI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the start's own scenes with its commands, from a clean engine and clean saves.</summary>
public class GameTests {
  /// <summary>
  /// Prefs are cleared before Program.Start, so the start sees a new player; the help detour in
  /// NewPlayerGoesThroughHelpOnce depends on this order.
  /// </summary>
  public GameTests() {
    PlayerPrefs.DeleteAll();
    // Every static field of every type in the game's assembly, public or not, is reset to its
    // default: zero or a fresh default struct for value types, null for references. Constants are
    // skipped because they cannot be set, and readonly fields are left as their initializers made
    // them.
    foreach (FieldInfo f in typeof(UIControl).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))) {
      if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
    }
    Engine.Reset();
    Program.Start();
  }

  /// <summary>
  /// Lines run in the given order, so each command sees the effects of the ones before it.
  /// </summary>
  static void Play(params string[] lines) { foreach (string line in lines) Program.Play(line); }
  static GameObject Find(string name) => GameObject.Find(name);
  static T Of<T>(GameObject go) where T : Component => (T)go.GetComponent(typeof(T));
  static T Get<T>(string name) where T : Component => Of<T>(Find(name));
  static string Text(string name) => Get<UI.Text>(name).text;
  /// <summary>
  /// Only rings carrying a BubbleControl count here; the falling small rings lack it, which lets
  /// tests take them as Program.Rings() minus BigRings.
  /// </summary>
  static GameObject[] BigRings => Program.Rings().Where(r => r.GetComponent(typeof(BubbleControl)) != null).ToArray();
  static float Velocity(GameObject ring) => Of<Rigidbody2D>(ring).velocity.y;
  /// <summary>
  /// A fresh player's Endless goes through help first, so Continue is needed to reach the main
  /// scene.
  /// </summary>
  static void Endless() => Play("click Play", "click Endless", "click Continue");
  static void TimeAttack() => Play("click Play", "click Time Attack");
  /// <summary>
  /// Rings 0 to 4 go to (-1, 1) and rings 5 to 9 to (1, 1), the two spots that count as on the
  /// fish.
  /// </summary>
  static void TenRingsOnFish() { for (int i = 0; i < 10; i++) Play("move " + i + (i < 5 ? " -1 1" : " 1 1")); }

  [Fact]
  public void MenusOpenTheSubMenuAndTheirScenes() {
    Play("click Play");
    Assert.Null(Find("Play"));
    Assert.NotNull(Find("Endless")); Assert.NotNull(Find("Time Attack")); Assert.NotNull(Find("Back"));
    Play("click Back");
    Assert.NotNull(Find("Play")); Assert.Null(Find("Endless"));
    // Inside the leaderboard scene, the Time Attack button switches boards rather than starting a
    // game.
    Play("click Leaderboard");
    Assert.Equal("leaderboard", Engine.sceneName);
    Play("click Time Attack");
    Assert.Equal("leaderboardTimeAttack", Engine.sceneName);
    Play("click Back", "click Menu", "click Help");
    Assert.Equal("help", Engine.sceneName);
  }

  [Fact]
  public void NewPlayerGoesThroughHelpOnce() {
    Play("click Play", "click Endless");
    Assert.Equal("help", Engine.sceneName);
    Play("click Continue");
    Assert.Equal("main", Engine.sceneName);
    Assert.Equal("Not New", PlayerPrefs.GetString("Status"));
    Assert.Equal("ENDLESS", PlayerPrefs.GetString("Mode"));
    // Status is now "Not New", so the second Endless skips help and lands straight in main.
    Play("click Pause", "click Menu", "click Play", "click Endless");
    Assert.Equal("main", Engine.sceneName);
    Play("click Pause", "click Menu", "click Help", "click Continue");
    Assert.Equal("mainMenu", Engine.sceneName);
  }

  [Fact]
  public void TimeAttackRemovesEndlessButtonsAndCountsTime() {
    TimeAttack();
    Assert.Null(Find("Save")); Assert.Null(Find("New Ring")); Assert.Null(Find("Bin Ring"));
    Assert.Null(Find("Score Icon")); Assert.NotNull(Find("Time Icon"));
    Assert.Equal("RINGS LEFT: 10", Text("Rings Left"));
    // One ring on the fish drops the count from 10 to 9; the timer shows whole seconds.
    Play("move 0 -1 1", "frames 60");
    Assert.Equal("RINGS LEFT: 9", Text("Rings Left"));
    Assert.Equal("1", Text("Time"));
    Play("click Pause");
    Assert.Equal(Color.green, Get<UI.Text>("Time").color);
    // Time is frozen while paused, so 100 frames leave the shown time at 1.
    Play("frames 100", "click Resume");
    Assert.Equal("1", Text("Time"));
    Assert.Equal(Color.white, Get<UI.Text>("Time").color);
    // At 0.005 s a frame, 200 frames add one second, moving the shown whole seconds from 1 to 2.
    Time.timeScale = 0.25f; // frames of 0.005 s, as at 200 frames a second
    Play("frames 200");
    Assert.Equal("2", Text("Time"));
  }

  [Fact]
  public void TouchOnAButtonPushesRingsByHoldDistanceAndFish() {
    Endless();
    Play("touch -1.5 -4 3");
    Assert.All(BigRings, r => Assert.Equal(0f, Velocity(r)));
    GameObject onFish = BigRings[0];
    // The frame step comes before the touch so the moved ring is already tagged as on the fish
    // when pushed.
    Play("move 0 -1 1", "frames 1", "touch -1.5 -4 1");
    foreach (GameObject ring in BigRings) {
      Vector3 p = ring.transform.position;
      // Expected speed is 5 × hold × min(2, 1 / distance to the touch). For example, a ring 2
      // units away off the fish gets 5 × 0.8 × 0.5 = 2, and on the fish 5 × 0.1 × 0.5 = 0.25. Any
      // ring closer than 0.5 units is capped at 5 × 0.8 × 2 = 8.
      float closeness = Math.Min(2f, 1 / (new Vector2(-1.5f, -4) - new Vector2(p.x, p.y)).magnitude);
      float hold = ring == onFish ? 0.8f - 0.7f : 0.8f;
      Assert.Equal(5 * hold * closeness, Velocity(ring), 4);
      Assert.True(Of<AudioSource>(ring).isPlaying);
    }
  }

  [Fact]
  public void PushIsSilentWithSoundOffAndNeedsAButton() {
    PlayerPrefsX.SetBool("Sound", false);
    Endless();
    // Console output is captured so that a touch away from any button can be shown to log no
    // exception text.
    TextWriter console = Console.Out, log = new StringWriter();
    Console.SetOut(log);
    try { Play("touch 0 3 1"); } finally { Console.SetOut(console); }
    Assert.DoesNotContain("Exception", log.ToString());
    // Neither a third value of 3 nor a touch at (1, 1) moves any ring.
    Play("touch 1 1 3", "touch 1 1 1");
    Assert.All(BigRings, r => Assert.Equal(0f, Velocity(r)));
    Play("touch 1.5 -4 1");
    float[] pushed = BigRings.Select(Velocity).ToArray();
    Assert.All(pushed, v => Assert.True(v > 0));
    Assert.All(BigRings, r => Assert.False(Of<AudioSource>(r).isPlaying));
    // A later touch off the button leaves the earlier velocities exactly as they were.
    Play("touch 0 3 1");
    Assert.Equal(pushed, BigRings.Select(Velocity));
  }

  [Fact]
  public void TiltSetsTheFlowThatSpinsTheRings() {
    Endless();
    float[] before = BigRings.Select(r => Of<Rigidbody2D>(r).angularVelocity).ToArray();
    Play("tilt 1", "frames 1");
    Assert.Equal(1f, Get<BuoyancyEffector2D>("Water").flowMagnitude);
    float[] after = BigRings.Select(r => Of<Rigidbody2D>(r).angularVelocity).ToArray();
    // After one frame with flow 1, each ring's spin falls by 0.001 to 0.003; the bounds are
    // widened by 1e-7 to absorb float error.
    Assert.All(after.Zip(before, (a, b) => a - b), spin => Assert.InRange(spin, -0.0030001f, -0.0009999f));
  }

  [Fact]
  public void RingOnAFishScoresAndLeavingUndoesIt() {
    Endless();
    // The move commands address rings by index, and ring 3 in BigRings is assumed to be the same
    // ring as index 3 there.
    GameObject ring = BigRings[3];
    Play("move 3 1 1", "frames 1");
    Assert.Equal("OnSwordFish", ring.tag);
    Assert.Equal("1", Text("Score"));
    Play("move 3 0 -1", "frames 1");
    Assert.Equal("OffSwordFish", ring.tag);
    Assert.Equal("0", Text("Score"));
  }

  [Fact]
  public void TenRingsEndTheTimeAttackAndShowAnAd() {
    TimeAttack();
    // Each ad command sets the outcome that the next shown video reports.
    Play("ad Finished", "frames 5");
    TenRingsOnFish();
    // Ten rings on the fish followed by 101 frames complete the end countdown.
    Play("frames 101");
    Assert.Equal("gameOver", Engine.sceneName);
    float time = PlayerPrefs.GetFloat("Time");
    Assert.InRange(time, 0.1f, 0.2f);
    // With no earlier best time, the shortest time equals the time just taken.
    Assert.Equal("Time Taken: " + time + "s\n Shortest Time: " + time + "s", Text("Time Taken"));
    Assert.False(Advertisement.IsReady());
  }

  [Fact]
  public void EndCountdownPausesWhileTheScoreLeavesTen() {
    TimeAttack();
    TenRingsOnFish();
    // The countdown pauses rather than restarting. The first 50 frames count, the 100 frames with
    // one ring off do not, and 51 more are needed after it returns: 49 leave the game running, and
    // 2 more reach 50 + 51 = 101, the same total as in the test above.
    Play("frames 50", "move 0 0 -1", "frames 100");
    Assert.Equal("main", Engine.sceneName);
    Play("move 0 -1 1", "frames 49");
    Assert.Equal("main", Engine.sceneName);
    Play("frames 2");
    Assert.Equal("gameOver", Engine.sceneName);
  }

  [Fact]
  public void FishGrowWithTheScoreAndEachHundredClearsThem() {
    Endless();
    // Writing the static score directly and then stepping one frame shows how the fish scale and
    // height follow the score.
    ScoreControl.score = 40;
    Play("frames 1");
    Transform fish = Find("Sword Fish").transform;
    Assert.Equal(1.5f, fish.localScale.y, 4);
    Assert.Equal(1.4f, fish.position.y, 4);
    ScoreControl.score = 98;
    // Two rings on the fish take the score from 98 to 100, which raises the level and shows the
    // milestone. On the next frame the fish's rings are cleared and its scale returns to 1.
    Play("move 0 -1 1", "move 1 1 1", "frames 1");
    Assert.Equal(1, ScoreControl.endlessLevel);
    Assert.NotNull(Find("Milestone"));
    Play("frames 1");
    Assert.Empty(GameObject.FindGameObjectsWithTag("OnSwordFish"));
    Assert.Equal(100, ScoreControl.score);
    Assert.Equal(1f, fish.localScale.y);
    Play("frames 150");
    Assert.Null(Find("Milestone"));
  }

  [Fact]
  public void SaveStoresTheRingsOnTheFishAndTheNextRoundResumes() {
    Endless();
    // A save spends one of the saves (10x becomes 9x) and stores the two-ring score; the notice is
    // gone 150 frames later.
    Play("move 0 -1 1", "move 1 1 1", "frames 1", "click Save");
    Assert.Equal("9x", Text("Saves"));
    Assert.NotNull(Find("Game Saved"));
    Assert.Equal(2, PlayerPrefs.GetInt("Endless Score"));
    Play("frames 150");
    Assert.Null(Find("Game Saved"));
    Play("click Pause", "click Menu", "click Play", "click Endless");
    Assert.Equal("9x", Text("Saves"));
    Assert.Equal("2", Text("Score"));
    Vector3[] onFish = GameObject.FindGameObjectsWithTag("OnSwordFish").Select(r => r.transform.position).ToArray();
    // The resumed round puts the two saved rings back on the fish at x = -1 and x = 1.
    Assert.Equal(new[] { -1f, 1f }, onFish.Select(p => p.x).OrderBy(x => x));
    Assert.Equal(13, BigRings.Length);
  }

  [Fact]
  public void VideoEarnsASaveWhenNoneAreLeft() {
    // With no saves left, Save offers a video instead of saving, and the stored count stays at 0.
    PlayerPrefs.SetInt("SaveNumber", 0);
    Endless();
    Play("move 0 -1 1", "frames 1", "click Save");
    Assert.Equal(0, PlayerPrefs.GetInt("Number"));
    Assert.Equal("Do you want to watch a video to earn a free save? It could be fun.", Text("Display Box"));
    Play("ad Finished", "click Watch");
    Assert.Equal("1x", Text("Saves"));
    Assert.Equal("Do you want to watch another video for yet another free save?", Text("Display Box"));
    // A skipped video or a failed one only changes the message; the saves stay at 1x.
    Play("ad Skipped", "click Watch");
    Assert.Equal("Oh, you skipped the video? No free save for you. Try again?", Text("Display Box"));
    Play("ad Failed", "click Watch");
    Assert.Equal("Oops, something went wrong. Try again?", Text("Display Box"));
    Play("click Close");
    Assert.Null(Find("Display Box"));
    Assert.Equal("1x", Text("Saves"));
  }

  [Fact]
  public void WatchWithNoVideoReadySaysItFailed() {
    PlayerPrefs.SetInt("SaveNumber", 0);
    Endless();
    // No ad command has been given, so no video is ready and Watch reports failure.
    Play("click Save", "click Watch");
    Assert.Equal("Oops, something went wrong. Try again?", Text("Display Box"));
    Assert.Equal("0x", Text("Saves"));
  }

  [Fact]
  public void PauseStopsTimeAndSwapsTheButtons() {
    Endless();
    Play("click Pause");
    Assert.Equal(0f, Time.timeScale);
    Assert.Null(Find("Pause")); Assert.Null(Find("Save"));
    Assert.NotNull(Find("Resume")); Assert.NotNull(Find("Restart")); Assert.NotNull(Find("Menu"));
    Assert.Equal(Color.green, Get<UI.Text>("Score").color);
    Play("click Resume");
    Assert.Equal(1f, Time.timeScale);
    Assert.NotNull(Find("Pause")); Assert.NotNull(Find("Save")); Assert.Null(Find("Resume"));
    Assert.Equal(Color.white, Get<UI.Text>("Score").color);
    GameObject ring = BigRings[0];
    // Restart reloads main with new rings, so the ring held from before is no longer among them.
    Play("click Pause", "click Restart");
    Assert.Equal("main", Engine.sceneName);
    Assert.DoesNotContain(ring, BigRings);
  }

  [Fact]
  public void NewRingKeepsAtMostTenOffTheFish() {
    Endless();
    Play("click New Ring");
    Assert.Equal(10, BigRings.Length);
    Play("click Bin Ring");
    Assert.Equal(9, BigRings.Length);
    // At most ten rings are kept off the fish. After Bin there are 9; one moves onto the fish,
    // leaving 8 off, and the three clicks add two to reach 10 off plus 1 on, which is 11 in all.
    Play("move 0 -1 1", "frames 1", "click New Ring", "click New Ring", "click New Ring");
    Assert.Equal(11, BigRings.Length);
  }

  [Fact]
  public void MusicAndSoundButtonsSwapIconsAndAreKept() {
    Play("click Sound");
    Assert.Equal("Sound Off", Get<UI.Image>("Sound").sprite.name);
    Assert.False(PlayerPrefsX.GetBool("Sound", true));
    Assert.False(Get<AudioSource>("Click Sound").isPlaying);
    Play("click Music");
    Assert.Equal("Music Off", Get<UI.Image>("Music").sprite.name);
    Assert.False(Get<AudioSource>("Music Player").isPlaying);
    // Leaving the menu and coming back keeps both toggles off, since the states are stored.
    Play("click Leaderboard", "click Menu");
    Assert.Equal("Sound Off", Get<UI.Image>("Sound").sprite.name);
    Assert.False(Get<AudioSource>("Music Player").isPlaying);
    Play("click Music", "click Sound");
    Assert.Equal("Music On", Get<UI.Image>("Music").sprite.name);
    Assert.True(Get<AudioSource>("Music Player").isPlaying);
    Assert.True(Get<AudioSource>("Click Sound").isPlaying);
  }

  [Theory]
  [InlineData(0f, 5f, 5f)]
  [InlineData(6f, 5f, 5f)]
  [InlineData(4f, 5f, 4f)]
  public void LeaderboardsShowTheSavedScoreAndTheBestTime(float stored, float taken, float shortest) {
    PlayerPrefs.SetInt("Endless Score", 7);
    PlayerPrefs.SetFloat("Shortest Time", stored);
    PlayerPrefs.SetFloat("Time", taken);
    Play("click Leaderboard");
    Assert.Equal("7", Text("Endless Score"));
    Play("click Time Attack");
    Assert.Equal("Time Taken: " + taken + "s\n Shortest Time: " + shortest + "s", Text("Shortest Time"));
    Assert.Equal(shortest, PlayerPrefs.GetFloat("Shortest Time"));
  }

  [Fact]
  public void SmallRingsDropEveryThreeSecondsAndGoBelowTheFloor() {
    Endless();
    // No small ring has dropped after 145 frames; one appears by frame 155 at y = 5, and a second
    // follows 150 frames later.
    Play("frames 145");
    Assert.Empty(Program.Rings().Except(BigRings));
    Play("frames 10");
    GameObject small = Program.Rings().Except(BigRings).Single();
    Assert.Equal(5f, small.transform.position.y);
    Play("frames 150");
    Assert.Equal(2, Program.Rings().Except(BigRings).Count());
    // Moving the small ring to y = -4.1 and stepping one frame removes it from the scene.
    Play("move " + Program.Rings().IndexOf(small) + " 0 -4.1", "frames 1");
    Assert.DoesNotContain(small, Program.Rings());
  }

  [Fact]
  public void RingColoursAreNeverDarkerThanHalf() {
    Endless();
    Color[] colours = BigRings.Select(r => Of<Renderer>(r).material.color).ToArray();
    // The brightest channel of each colour is at least 0.5, and the colours are not all the same.
    Assert.All(colours, c => Assert.InRange(Math.Max(c.r, Math.Max(c.g, c.b)), 0.5f, 1f));
    Assert.True(colours.Distinct().Count() > 1);
  }

  [Fact]
  public void RingsAndTheLeftButtonDoNotCollide() {
    Endless();
    Assert.True(Physics2D.GetIgnoreLayerCollision(Find("Ring").layer, Find("Left Button").layer));
  }
}
