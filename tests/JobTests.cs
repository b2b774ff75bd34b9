/*
 * Drives the game through Game.Start and Game.Run with typed commands ("key", "wait", "click",
 * "point") and checks the returned screen text, the GameManager's fields and the StateManager's
 * state. The engine's time, input, objects and coroutines live in static fields of PlayerLoop,
 * Time and Input, so the assembly attribute below turns off parallel test runs. Each test calls
 * Play first to start a new game, then Continue to go on from where that left off. One test runs
 * the built program as a separate process to check that highscores persist between runs.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using StateManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each of the game's jobs, played with typed commands through the scene that
/// Player builds, and the rules that the jobs rest on.
/// </summary>
public class JobTests {
    /// <summary>
    /// Eleven commands: the first key leaves the menu, the wait lets the fade finish, and each of
    /// the nine further keys turns one tutorial panel, so the game is in the Game state afterwards,
    /// as the tutorial test checks.
    /// </summary>
    static readonly string[] Tutorial = new[] { "key Space", "wait 2" }.Concat(Enumerable.Repeat("key Space", 9)).ToArray();

    /// <summary>
    /// Both are read afresh on each access, so after a scene reload they give the new manager and
    /// state rather than the ones held before.
    /// </summary>
    static GameManager Manager => GameManager.instance;
    static StateManager.GameState State => StateManager.GetState();

    static string Play(params string[] commands) {
        Game.Start();
        return Continue(commands);
    }

    /// <summary>
    /// Aggregate is seeded with Game.Screen(), so with no commands the current screen is returned.
    /// Otherwise each command's screen replaces the one before, and only the last is returned:
    /// Continue("click Factory", "wait 1", "click Store") gives the screen after "click Store".
    /// </summary>
    static string Continue(params string[] commands) {
        return commands.Aggregate(Game.Screen(), (screen, command) => Game.Run(command));
    }

    static float Alpha(string tag) {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<CanvasGroup>().alpha;
    }

    /// <summary>
    /// scores must have at least as many entries as Game.HighscoreKeys, or the loop throws; every
    /// caller passes three.
    /// </summary>
    static void SaveHighscores(params int[] scores) {
        for (int i = 0; i < Game.HighscoreKeys.Length; i++) {
            PlayerPrefs.SetInt(Game.HighscoreKeys[i], scores[i]);
        }
    }

    [Fact]
    public void StartKeepsTheManagerHidesTheCursorAndBuysStoreAndFactoryAtStandardCost() {
        // Set to true first, so the later false can only come from starting the game.
        Cursor.visible = true;
        Assert.Contains("Earth: Store, Factory\n", Play());
        Assert.Equal(100, Manager.Money);
        Assert.Equal(100, Game.Buildings[0].cost);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        GameManager kept = Manager;
        SceneManager.LoadScene("Menu");
        // The wait runs a frame, and PlayerLoop.Frame builds a pending scene at the start of a
        // frame, so Menu has been loaded by the time the asserts run.
        Continue("wait 0.1");
        Assert.Same(kept, Manager);
        Assert.Equal(100, kept.Money);
        Assert.True(kept != null);
    }

    [Fact]
    public void MenuShowsTheSavedHighscoresPulsesItsTextAndHidesTheGameUI() {
        SaveHighscores(30, 20, 10);
        Assert.Contains("Highscore1: 1. 30\nHighscore2: 2. 20\nHighscore3: 3. 10\n", Play());
        Assert.Equal(0, Alpha("GameUI"));
        Assert.Equal(StateManager.GameState.Menu, State);
        Text pressKey = GameObject.Find("PressKey").GetComponent<Text>();
        // Three samples 0.1 seconds apart must not all match, which shows that the text's
        // cross-fade keeps changing.
        float[] alphas = Enumerable.Range(0, 3).Select(i => { Continue("wait 0.1"); return pressKey.alpha; }).ToArray();
        Assert.True(alphas.Distinct().Count() > 1);
    }

    [Fact]
    public void AnyKeyLeavesTheMenuFadingItOutThenTheGameUIIn() {
        Play("key Return");
        Assert.Equal(StateManager.GameState.Tutorial, State);
        Continue("wait 1");
        // The range allows for the small float error left after fading over whole frames.
        Assert.InRange(Alpha("MenuUI"), -0.1f, 0.01f);
        Assert.Equal(0, Alpha("GameUI"));
        Continue("wait 2");
        Assert.InRange(Alpha("GameUI"), 0.99f, 1.01f);
    }

    [Fact]
    public void TutorialShowsNinePanelsOneMoreEachKeyThenTheGame() {
        string screen = Play("key Space", "wait 1");
        for (int panel = 1; panel <= 9; panel++) {
            // Exactly one line may start with "Tutorial", and its label before the colon names the
            // current panel.
            Assert.Equal("Tutorial" + panel, Assert.Single(screen.Split('\n'), l => l.StartsWith("Tutorial")).Split(':')[0]);
            Assert.Equal(StateManager.GameState.Tutorial, State);
            screen = Continue("key Space");
        }
        Assert.DoesNotContain("Tutorial", screen);
        Assert.Equal(StateManager.GameState.Game, State);
        Play();
        // Re-entering the tutorial must start again from the first panel.
        StateManager.SetState(StateManager.GameState.Tutorial);
        Assert.Contains("Tutorial1: ", Continue("key Space"));
    }

    [Fact]
    public void ABuildingIsPlacedChargedAndRaisesItsCostUnlessItCostsMoreThanMoney() {
        Play(Tutorial);
        float money = Manager.Money;
        Assert.Contains("Earth: Store, Factory, Factory\n", Continue("click Factory"));
        Assert.Equal(money - 100, Manager.Money);
        Assert.Equal(2, Manager.productionIncrease);
        Assert.Equal(0.9f, Manager.morale, 4);
        Assert.Equal(110, Game.Buildings[0].cost, 3);
        // Only money - 100 is left, so the Office click places nothing and charges nothing.
        Assert.Contains("Earth: Store, Factory, Factory\n", Continue("click Office"));
        Assert.Equal(money - 100, Manager.Money);
    }

    [Fact]
    public void InGameBuildingsProduceMoneySemiconductorsAndScoreByMoraleAndProduction() {
        // Three seconds in the menu produce no semiconductors.
        Play("wait 3");
        Assert.Equal(0, Manager.Semiconductors);
        Continue(Tutorial);
        Assert.Equal((105, 5, 5), (Manager.Money, Manager.Semiconductors, Manager.totalSemiconductors));
        Continue("wait 2.1");
        // 2.1 more seconds in the game add 30 money and 5 to the total.
        Assert.Equal((135, 5, 10), (Manager.Money, Manager.Semiconductors, Manager.totalSemiconductors));
        Manager.morale = 1.5f;
        Manager.productionIncrease = 30;
        Continue("wait 2.1");
        // With morale and production raised, the same 2.1 seconds add 12 to the total instead of
        // 5.
        Assert.Equal(10 + 8 + 4, Manager.totalSemiconductors);
    }

    [Fact]
    public void FactoriesLowerMoraleStoresAndOfficesRaiseItWithinItsBounds() {
        Play(Tutorial);
        // Money is made large so that cost never blocks a building in this test.
        Manager.Money = 1e6f;
        // Each factory lowers morale by 0.1 from 1, but ten of them stop at the floor of 0.1, not
        // at 0.
        string screen = Continue(Enumerable.Repeat("click Factory", 10).ToArray());
        Assert.Equal(0.1f, Manager.morale, 4);
        Assert.Contains("Morale: 0.1\n", screen);
        Continue("click Office");
        Assert.Equal(0.2f, Manager.morale, 4);
        // Twenty stores would go well past 2, so the screen shows morale held at its ceiling.
        Assert.Contains("Morale: 2\n", Continue(Enumerable.Repeat("click Store", 20).ToArray()));
        Assert.Equal(2f, Manager.morale, 4);
    }

    [Fact]
    public void HudShowsMoneySemiconductorsTimeAndMoraleAndTheMouseSelectsTheFallback() {
        Play(Tutorial);
        string screen = Continue("wait 1");
        Assert.Contains("Money: 105\nSemiconductors: 5\nTimeRemaining: 119\n", screen);
        Assert.Contains("Morale: 1\n", screen);
        // Clicking the earth, which is not a build button, shows the Factory entry.
        Assert.Contains("ClipName: Factory\nClipCost: 100\n", Continue("click earth"));
    }

    [Fact]
    public void ABuildButtonOpensItsChildrenClosesTheOthersAndTheNextClickClosesIt() {
        Assert.Contains("Buttons: Factory, Store, Office\n", Play());
        Assert.Contains("Buttons: Factory, F1, F2, F3, Store, Office\n", Continue("click Factory"));
        Assert.Contains("Buttons: Factory, Store, Office, O1, O2, O3\n", Continue("click Office"));
        Assert.Contains("Buttons: Factory, Store, Office\n", Continue("click Office"));
        Assert.Contains("Buttons: Factory, Store, Office\n", Continue("click Factory", "wait 1", "click Store"));
        Button.ButtonClickedEvent onClick = GameObject.Find("Factory").GetComponent<Button>().onClick;
        // Reads the private listeners list of ButtonClickedEvent. Exactly two listeners after all
        // these clicks shows that opening and closing never adds more.
        Assert.Equal(2, ((ICollection)onClick.GetType().GetField("listeners", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(onClick)).Count);
    }

    [Fact]
    public void PointingAtABuildButtonShowsItsBuildingAndItsCurrentCost() {
        Play(Tutorial);
        Manager.Money = 1000;
        string screen = Continue("click Factory", "click F1", "point F1");
        // The cost shown is the current cost after earlier builds, not the base cost.
        Assert.Contains("ClipName: F1\nClipCost: 287.5\nClipDescription: A larger factory.\n", screen);
        Assert.Same(Game.Buildings[1].sprite, GameObject.Find("ClipIcon").GetComponent<Image>().sprite);
    }

    [Fact]
    public void WhenTheTimerRunsOutTheEndScreenSavesAndShowsTheScoreThenTheMenuReturns() {
        SaveHighscores(2, 1, 0);
        // 130 seconds in the menu leave it in Menu, so the game timer only runs during play.
        Play("wait 130");
        Assert.Equal(StateManager.GameState.Menu, State);
        // A key every 45 seconds keeps the idle timeout from reloading the menu, while the 121
        // seconds in all outlast the game timer.
        string screen = Continue(Tutorial.Concat(new[] { "wait 45", "key Space", "wait 45", "key Space", "wait 31" }).ToArray());
        Assert.Equal(StateManager.GameState.Highscore, State);
        int score = Manager.totalSemiconductors;
        Assert.Contains("Score: You made " + score + " semiconductors in total!\n", screen);
        // The new score takes first place, 2 and 1 move down, and the saved 0 drops off the list.
        Assert.Contains("EndHighscore1: 1. " + score + "\nEndHighscore2: 2. 2\nEndHighscore3: 3. 1\n", screen);
        Assert.Contains("ReturnText: Returning to menu in '09'!\n", screen);
        GameManager ended = Manager;
        Continue("wait 10");
        // == is used because it reports a removed object as equal to null, which a check of the
        // bare reference would not see.
        Assert.True(ended == null);
        Assert.True(Manager != null);
        Assert.Equal(StateManager.GameState.Menu, State);
    }

    [Fact]
    public void ReturnOnTheEndScreenGivesAMenuThatLeavesOnTheNextKey() {
        Play(Tutorial);
        // Setting the timer to 0 ends the game on the next frames.
        Manager.gameLimitTimer = 0;
        Continue("click Factory", "wait 0.1");
        GameManager ended = Manager;
        Continue("click Return", "wait 0.1");
        Assert.True(ended == null);
        Assert.Equal(StateManager.GameState.Menu, State);
        Assert.Equal(100, Manager.Money);
        Continue("key Space");
        Assert.Equal(StateManager.GameState.Tutorial, State);
    }

    [Fact]
    public void WithNoKeyForTheTimeoutTheMenuLoadsAgainUnderAFreshManager() {
        Play(Tutorial);
        GameManager idle = Manager;
        // A key within each 45 seconds keeps the same manager.
        Continue("wait 45", "key Space", "wait 45");
        Assert.Same(idle, Manager);
        // 51 seconds since the last key are enough for the menu to be loaded again.
        Continue("wait 6");
        Assert.True(idle == null);
        Assert.True(Manager != null);
        Assert.Equal(StateManager.GameState.Menu, State);
        Assert.Equal(1, Alpha("MenuUI"));
    }

    [Fact]
    public void ThePlayerProgramKeepsHighscoresAcrossRunsAndEndsOnEscape() {
        SaveHighscores(0, 0, 0);
        // "foo" is appended after these commands by Player; no "Unknown" in the output is the
        // test's check that nothing after Escape was run.
        string round = Player(Tutorial.Concat(new[] { "wait 45", "key Space", "wait 45", "key Space", "wait 31", "key Escape", "wait 1" }));
        Assert.DoesNotContain("Unknown", round);
        string score = round.Split("Score: You made ")[1].Split(' ')[0];
        Assert.Contains("EndHighscore1: 1. " + score + "\n", round);
        // A second process with no commands still shows the score saved by the first.
        Assert.Contains("Highscore1: 1. " + score + "\n", Player(new string[0]));
    }

    /// <summary>
    /// Runs the test's Game assembly with dotnet and writes one command per line.
    /// </summary>
    static string Player(System.Collections.Generic.IEnumerable<string> commands) {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Game).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process player = Process.Start(start);
        player.StandardInput.Write(string.Join("\n", commands.Append("foo")) + "\n");
        // Closing stdin lets the program see the end of its input.
        player.StandardInput.Close();
        // Output is read in full before WaitForExit, so a full output pipe cannot stall the child
        // while the test waits.
        string output = player.StandardOutput.ReadToEnd();
        player.WaitForExit();
        return output;
    }

    [Fact]
    public void ControllerButtonSevenQuitsLikeEscape() {
        Play("key Space");
        Assert.True(Application.isPlaying);
        // The second Play starts again, so only the controller button can have set isPlaying to
        // false.
        Play("key Joystick1Button7");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void TheEarthTurnsEachFrameWithItsBuildings() {
        Play();
        Transform building = GameObject.Find("earth").transform.First();
        Vector3 before = building.position;
        Continue("wait 1");
        Vector3 after = building.position;
        double turned = (Math.Atan2(after.y, after.x) - Math.Atan2(before.y, before.x)) * 180 / Math.PI;
        // The raw angle difference is wrapped into [-180, 180): a raw 352.5 gives (352.5 + 540) %
        // 360 - 180 = -7.5, a clockwise turn of 7.5 degrees in one second.
        Assert.Equal(-7.5, (turned + 540) % 360 - 180, 2);
        // The building stays at distance 1 from the centre while it turns.
        Assert.Equal(1, Math.Sqrt(after.x * after.x + after.y * after.y), 3);
    }

    [Fact]
    public void PlaySoundLoadsItsClipFromResourcesAndPlaysItOnTheSoundsSource() {
        AudioClip clip = new AudioClip();
        // Registers the clip at the path that PlaySound("build") is expected to look up.
        Resources.Add("Sounds/Clips/build", clip);
        Play();
        Sound.PlaySound("build");
        AudioSource source = GameObject.Find("Sound").GetComponent<AudioSource>();
        Assert.Same(clip, source.clip);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void DevRotationTurnsItsObjectByItsVectorEachFrame() {
        Play();
        GameObject turning = new GameObject("Turning");
        Game.Set(turning.AddComponent<Dev_Rotation>(), "rotation", new Vector3(0, 0, 90));
        GameObject arm = new GameObject("Arm");
        arm.transform.parent = turning.transform;
        arm.transform.localPosition = new Vector3(1, 0, 0);
        // One 0.02-second frame turns the arm the full 90 degrees from (1, 0) to (0, 1), so the
        // rotation is applied per frame, not scaled by deltaTime.
        Continue("wait 0.02");
        Assert.Equal((0, 1), (Math.Round(arm.transform.position.x, 3), Math.Round(arm.transform.position.y, 3)));
    }

    [Fact]
    public void JsonTestWritesItsSavedValuesToTestdata() {
        string file = Path.Combine(Application.dataPath, "testdata.json");
        // Deleting the file first ensures that the read below shows only what this run wrote.
        File.Delete(file);
        Play();
        new GameObject("JsonTest").AddComponent<JsonTest>();
        Continue("wait 0.02");
        Assert.Equal("{\"i\":100,\"j\":\"Wowtesting1337\"}", File.ReadAllText(file));
    }

    [Fact]
    public void UIFadingStepsACanvasGroupOutAndIn() {
        Play();
        CanvasGroup group = GameObject.FindGameObjectWithTag("MenuUI").GetComponent<CanvasGroup>();
        // The coroutines run under UIManager; PlayerLoop drops a routine whose owner is removed or
        // inactive.
        MonoBehaviour host = GameObject.Find("UIManager").GetComponent<UIManager>();
        host.StartCoroutine(UIFading.IFadeOut(group, 0.1f));
        Continue("wait 0.5");
        Assert.InRange(group.alpha, 0.3f, 0.7f);
        Continue("wait 1");
        Assert.InRange(group.alpha, -0.1f, 0.01f);
        host.StartCoroutine(UIFading.IFadeIn(group, 0.1f));
        // PlayerLoop.StartCoroutine runs the first step at once, so the fade-in has set alpha to 0
        // before any frame is played.
        Assert.Equal(0, group.alpha);
        Continue("wait 1.5");
        Assert.InRange(group.alpha, 0.99f, 1.1f);
    }
}
