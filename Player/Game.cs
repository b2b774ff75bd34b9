/*
 * Sets up the program's game from code: the static constructor makes one prefab per Building asset
 * and registers BuildMenu as the way to build the scene "Menu". Main prints Start's screen and
 * then passes each input line to Run. Run turns a command into PlayerLoop frames of FrameTime
 * seconds each, and Screen reads the scene's active components back as text. BuildMenu wires
 * GameManager and the UI to the shared Buildings, StandardCosts and HighscoreKeys arrays, and
 * fills private serialized fields through Set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part that Unity plays: makes the assets once, builds the scene "Menu" in code as Unity
/// would load it, and plays frames from commands typed one a line.
/// </summary>
public static class Game {
    /// <summary>
    /// Seconds of one frame.
    /// </summary>
    public const float FrameTime = 0.02f;
    /// <summary>
    /// The PlayerPrefs keys of the three highscores.
    /// </summary>
    public static readonly string[] HighscoreKeys = { "Highscore1", "Highscore2", "Highscore3" };
    /// <summary>
    /// The Building assets in ClipButton's order, shared by every load of the scene.
    /// </summary>
    public static readonly Building[] Buildings = {
        Asset("Factory", 100, 2, 5, 5, 1, 0.1f, "Makes semiconductors, but lowers morale."),
        Asset("F1", 250, 2, 15, 10, 2, 0.15f, "A larger factory."),
        Asset("F2", 600, 2, 40, 20, 3, 0.2f, "A wafer fab."),
        Asset("F3", 1500, 2, 100, 40, 5, 0.25f, "A gigafab."),
        Asset("Store", 100, 2, -5, 25, 0, 0.1f, "Sells semiconductors for money and raises morale."),
        Asset("Office", 200, 5, 0, 0, 2, 0.1f, "Raises production and morale."),
        Asset("O1", 400, 5, 0, 0, 4, 0.15f, "A larger office."),
        Asset("O2", 800, 5, 0, 0, 8, 0.2f, "A headquarters."),
        Asset("O3", 1600, 5, 0, 0, 16, 0.25f, "A campus."),
    };
    /// <summary>
    /// The Buildings' standard costs, to which GameManager resets them.
    /// </summary>
    public static readonly float[] StandardCosts = Buildings.Select(b => b.cost).ToArray();
    /// <summary>
    /// BuildMenu turns each line, in this order, into an inactive Text named Tutorial1 to Tutorial9
    /// under the Tutorial object.
    /// </summary>
    static readonly string[] Tutorial = {
        "Welcome! Build a semiconductor empire around the earth.",
        "Factories make semiconductors.",
        "Stores sell semiconductors for money.",
        "Offices raise your production.",
        "Factories lower morale; stores and offices raise it.",
        "Morale scales the semiconductors your factories make.",
        "Every building costs more each time you buy one.",
        "Make as many semiconductors as you can before the time runs out.",
        "Press any key to begin!",
    };

    /// <summary>
    /// This runs once before Game is first used, so the prefabs and the scene registration exist
    /// before Start loads "Menu".
    /// </summary>
    static Game() {
        foreach (Building building in Buildings) {
            GameObject prefab = new GameObject("prefab_" + building.name);
            // Resources.Add takes the prefab out of the scene as an asset, so the BuildingObject
            // added after it never wakes here; only clones made by Instantiate wake.
            Resources.Add("Prefabs/" + prefab.name, prefab);
            // Clone copies this local position onto every building made from the prefab.
            prefab.transform.localPosition = new Vector3(0, 1, 0);
            BuildingObject buildingObject = prefab.AddComponent<BuildingObject>();
            buildingObject.building = building;
            // Only the Store prefab gets 5; every other building's moneyBlock is 0.
            Set(buildingObject, "moneyBlock", building.name == "Store" ? 5 : 0);
        }
        SceneManager.Register("Menu", BuildMenu);
    }

    static void Main() {
        Console.Write(Start());
        string line;
        // The loop ends once Application.Quit clears isPlaying or input ends, when ReadLine
        // returns null. isPlaying is checked first, so no further line is read after a quit.
        while (Application.isPlaying && (line = Console.ReadLine()) != null) {
            Console.Write(Run(line));
        }
    }

    /// <summary>
    /// Starts afresh at the menu and plays the first frame; returns the screen.
    /// </summary>
    public static string Start() {
        PlayerLoop.Start("Menu");
        // One frame is played so the first screen shows the scene after a frame, not just as
        // built.
        PlayerLoop.Frame(FrameTime);
        return Screen();
    }

    /// <summary>
    /// Plays a typed command: wait S, key K, click N or point N; returns the screen, or says that the
    /// command or name is unknown.
    /// </summary>
    public static string Run(string command) {
        // The command splits into at most two words, so a name with spaces stays whole: "click
        // Some Name" gives "click" and "Some Name". A blank line gives no words, FirstOrDefault
        // returns null and the default reply follows.
        string[] words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        string argument = words.Length > 1 ? words[1] : "";
        // The lookup happens for every command, "wait" and "key" included. It finds only an active
        // object with that exact name.
        GameObject target = GameObject.Find(argument);
        switch (words.FirstOrDefault()) {
            // The invariant culture makes "0.5" parse the same in any locale. The frame count is
            // rounded to even: "wait 1" plays 50 frames, "wait 0.01" gives 0.5, which rounds to 0
            // frames, and a negative time plays none.
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
                    PlayerLoop.Frame(FrameTime);
                }
                break;
            // Enum.TryParse also accepts numeric text such as "9999", so IsDefined rejects values
            // that are not KeyCode members. Names are matched case-sensitively.
            case "key" when Enum.TryParse(argument, out KeyCode key) && Enum.IsDefined(key):
                PlayerLoop.Frame(FrameTime, null, key);
                break;
            // "click" passes the found object with Mouse0 and "point" passes it with no key. Both
            // need an active object of that name, or they fall to the default reply.
            case "click" when target != null:
                PlayerLoop.Frame(FrameTime, target, KeyCode.Mouse0);
                break;
            case "point" when target != null:
                PlayerLoop.Frame(FrameTime, target);
                break;
            default:
                // An unknown command or name plays no frame and returns no screen.
                return "Unknown command or name: " + command + "\n";
        }
        return Screen();
    }

    /// <summary>
    /// The screen as text: active Texts, CanvasGroups, the morale Slider, the enabled build buttons
    /// and the buildings on earth.
    /// </summary>
    public static string Screen() {
        StringBuilder screen = new StringBuilder();
        // FindObjectsOfType already skips inactive objects; this also drops disabled Texts. Alpha
        // appears only when below 1, so 0.456 prints as "(alpha 0.46)".
        foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.enabled)) {
            screen.AppendLine(text.name + ": " + text.text + (text.alpha < 1 ? " (alpha " + text.alpha.ToString("0.##") + ")" : ""));
        }
        foreach (CanvasGroup group in Object.FindObjectsOfType<CanvasGroup>()) {
            screen.AppendLine(group.name + " alpha " + group.alpha.ToString("0.##"));
        }
        foreach (Slider slider in Object.FindObjectsOfType<Slider>()) {
            screen.AppendLine(slider.name + ": " + slider.value.ToString("0.##"));
        }
        // Every ClipButton that BuildMenu makes sits on an object that also has a Button, so
        // GetComponent finds one there.
        IEnumerable<Button> buttons = Object.FindObjectsOfType<ClipButton>().Select(c => c.GetComponent<Button>());
        screen.AppendLine("Buttons: " + string.Join(", ", buttons.Where(b => b.enabled).Select(b => b.name)));
        // Screen needs an active object named "earth". Its children, the placed buildings, are
        // listed in the order they were added.
        screen.AppendLine("Earth: " + string.Join(", ", GameObject.Find("earth").transform.Select(t => t.name)));
        return screen.ToString();
    }

    /// <summary>
    /// Sets a serialized field, private ones too, as loading the scene would.
    /// </summary>
    public static void Set(object target, string field, object value) {
        // GetField looks only at the target's runtime type, so the field must be found there. The
        // value must also be assignable to the field's type, or SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The sprite is named after the building, and BuildMenu gives that sprite to the building's
    /// button Image.
    /// </summary>
    static Building Asset(string name, float cost, float timer, float semicondGain, float moneyGain, int productionIncrease, float buyCurveIncrement, string description) {
        return new Building {
            name = name, sprite = new Sprite { name = name }, description = description, cost = cost, productionInvokeTimer = timer,
            semicondGain = semicondGain, moneyGain = moneyGain, productionIncrease = productionIncrease, buyCurveIncrement = buyCurveIncrement,
        };
    }

    static GameObject Child(string name, GameObject parent, string tag = "Untagged") {
        GameObject child = new GameObject(name) { tag = tag };
        child.transform.parent = parent.transform;
        return child;
    }

    static Text Label(string name, GameObject parent, string text = "") {
        Text label = Child(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Text[] Highscores(string prefix, GameObject parent) {
        // Only the index is used: one label per key, named prefix plus 1 to 3, such as
        // "Highscore1". The count follows HighscoreKeys.
        return HighscoreKeys.Select((key, i) => Label(prefix + (i + 1), parent)).ToArray();
    }

    /// <summary>
    /// Builds the scene "Menu", which Unity would load from its scene file.
    /// </summary>
    static void BuildMenu() {
        new GameObject("earth").AddComponent<EarthRotation>();
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.Money = 300;
        manager.gameLimitTimer = 120;
        manager.morale = 1;
        // The ranges split Buildings into Factory and F1 to F3, then Store, then Office and O1 to
        // O3. Each cost array uses the same range, so index i of a cost array belongs to index i
        // of its building array.
        manager.factory = Buildings[0..4];
        manager.store = Buildings[4..5];
        manager.office = Buildings[5..9];
        manager.factoryStdCost = StandardCosts[0..4];
        manager.storeStdCost = StandardCosts[4..5];
        manager.officeStdCost = StandardCosts[5..9];
        manager.Scene = "Menu";
        new GameObject("Builder").AddComponent<Builder>();
        GameObject sound = new GameObject("Sound");
        sound.AddComponent<Sound>().source = sound.AddComponent<AudioSource>();
        new GameObject("Input").AddComponent<CustomInputManager>();

        TutorialManager tutorial = new GameObject("Tutorial").AddComponent<TutorialManager>();
        tutorial.tutorialElements = Tutorial.Select((line, i) => {
            Text panel = Label("Tutorial" + (i + 1), tutorial.gameObject, line);
            // Label adds the Text while the panel is still active, so the Text wakes before the
            // panel is hidden.
            panel.gameObject.SetActive(false);
            return panel.gameObject;
        }).ToArray();

        // The tags let FindGameObjectWithTag find each UI root.
        GameObject menu = new GameObject("MenuUI") { tag = "MenuUI" };
        menu.AddComponent<CanvasGroup>();
        MenuHighscoreUI menuHighscores = menu.AddComponent<MenuHighscoreUI>();
        Set(menuHighscores, "highscores", Highscores("Highscore", menu));
        Set(menuHighscores, "highscoreKeys", HighscoreKeys);
        Text pressKey = Label("PressKey", menu, "Press any key");
        GameObject uiManager = new GameObject("UIManager");
        uiManager.AddComponent<UIManager>();
        // The menu's "Press any key" label goes to TextFading on the UIManager object.
        uiManager.AddComponent<TextFading>().pressKeyText = pressKey;

        GameObject gameUI = new GameObject("GameUI") { tag = "GameUI" };
        gameUI.AddComponent<CanvasGroup>();
        IngameUI ingame = gameUI.AddComponent<IngameUI>();
        Set(ingame, "text_Money", Label("Money", gameUI));
        Set(ingame, "text_Semiconductors", Label("Semiconductors", gameUI));
        Set(ingame, "text_TimeRemaining", Label("TimeRemaining", gameUI));
        Set(ingame, "slider_Morale", Child("Morale", gameUI).AddComponent<Slider>());
        ClipBoardUI clipBoard = gameUI.AddComponent<ClipBoardUI>();
        clipBoard.buildingIcon = Child("ClipIcon", gameUI).AddComponent<Image>();
        clipBoard.buildingName = Label("ClipName", gameUI);
        clipBoard.cost = Label("ClipCost", gameUI);
        clipBoard.description = Label("ClipDescription", gameUI);

        string[] bases = { "Factory", "Store", "Office" };
        Dictionary<string, Button> buttons = new Dictionary<string, Button>();
        foreach (Building building in Buildings) {
            string name = building.name;
            // This needs each base building to come before its upgrades in Buildings, so its
            // button already exists in the dictionary. Upgrades starting with F go under the
            // Factory button and the rest under the Office button: "F2" is parented to Factory,
            // "O1" to Office.
            GameObject parent = bases.Contains(name) ? gameUI : buttons[name[0] == 'F' ? "Factory" : "Office"].gameObject;
            // Each button's tag is the same as its name.
            Button button = Child(name, parent, name).AddComponent<Button>();
            button.gameObject.AddComponent<Image>().sprite = building.sprite;
            // Only the three base buttons get ButtonPopUp; upgrade buttons do not.
            if (parent == gameUI) {
                button.gameObject.AddComponent<ButtonPopUp>();
            }
            ClipButton clipButton = button.gameObject.AddComponent<ClipButton>();
            clipButton.buildingInfo = Buildings;
            clipButton.clipBoard = clipBoard;
            // Each iteration captures its own name, so the "F1" button builds "prefab_F1", the
            // prefab made by the static constructor.
            button.onClick.AddListener(() => ingame.BuildOnClick("prefab_" + name));
            buttons[name] = button;
        }
        // Each base pop-up gets the other two bases: Factory gets Store and Office, Store gets
        // Office and Factory, Office gets Factory and Store.
        for (int i = 0; i < bases.Length; i++) {
            ButtonPopUp popUp = buttons[bases[i]].GetComponent<ButtonPopUp>();
            popUp.otherButton = buttons[bases[(i + 1) % bases.Length]];
            popUp.otherButton2 = buttons[bases[(i + 2) % bases.Length]];
        }
        Set(ingame, "button_Fallback", buttons["Factory"]);

        GameObject end = new GameObject("EndGameUI");
        // The end screen is deactivated before its components and labels are added, so none of
        // them wake until it is activated.
        end.SetActive(false);
        EndGameUI endGame = end.AddComponent<EndGameUI>();
        Set(endGame, "playerScore", Label("Score", end));
        Set(endGame, "highscores", Highscores("EndHighscore", end));
        Set(endGame, "playerprefKeys", HighscoreKeys);
        Set(endGame, "returnText", Label("ReturnText", end));
        Set(endGame, "autoReturn", 10f);
        Child("Return", end).AddComponent<Button>().onClick.AddListener(endGame.ReturnToMenu);
        // GameManager receives the still inactive end-screen object.
        Set(manager, "endgameUI", end);
    }
}
