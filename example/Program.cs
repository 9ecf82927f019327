// The start: plays the Unity engine's part. It builds the build's 42 scenes in code (what the scene files would
// hold, art as blank placeholders), loads scene 0, then runs frames for the commands typed on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SolriVia;

public static class Program
{
    /// <summary>
    /// Maps each cell's (x, z) layout position to its GameObject for the level being built; Root
    /// empties it for every scene, so in the menu each over command finds nothing.
    /// </summary>
    public static readonly Dictionary<(int, int), GameObject> cells = new Dictionary<(int, int), GameObject>();
    /// <summary>
    /// Each string is one row z and each character one column x: a lower-case letter is a dog's
    /// start, the same letter in upper case its bowl, * a treat, a run of &gt; a lock, a repeated
    /// digit a portal pair, . a plain node and a space no cell.
    /// </summary>
    static readonly string[][] layouts = { new[] { "a.*.", "...A" }, new[] { "a.>>.A", "...*..", "b.1.1B" } };
    /// <summary>
    /// One mixer for every scene, so volume settings made in the menu outlast scene loads.
    /// </summary>
    static readonly AudioMixer mixer = new AudioMixer();

    public static void Main()
    {
        Register();
        string line;
        // Stops at the end of input or once the game has asked to quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Register()
    {
        // Build indexes: 0 is the main menu, 1 to 40 the levels and 41 an empty scene, 42 in all.
        Engine.scenes.Clear();
        Engine.scenes.Add(MainMenu);
        for (int level = 1; level <= 40; level++)
        {
            // The for variable is one variable shared by every lambda and ends at 41; copying it
            // gives level 7's lambda its own 7.
            int index = level;
            Engine.scenes.Add(() => Level(index));
        }
        Engine.scenes.Add(() => { });
        // Both exposed volumes start at 0.
        mixer.exposed["SoundVol"] = mixer.exposed["MusicVol"] = 0;
        SceneManager.LoadScene(0);
        // Two frames, as Run gives a newly loaded scene, so the menu is shown before the first
        // command is read.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Splits off only the command word, so rest keeps its own spaces, and rest is empty when
        // no argument was typed.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        // The build index from before the command lets the extra frame below follow a scene
        // change.
        int frames = 1, scene = SceneManager.GetActiveScene().buildIndex;
        switch (words[0])
        {
            case "over":
                // Needs two integers; a missing or non-numeric one throws.
                int[] at = rest.Split(' ').Select(int.Parse).ToArray();
                // TryGetValue sets mouseOver to null when no cell is there, so pointing off the
                // grid clears the hover.
                cells.TryGetValue((at[0], at[1]), out Engine.mouseOver);
                break;
            case "down": Engine.MouseDown(); break;
            case "up": Engine.MouseUp(); break;
            // An unknown name prints a notice, and the null result skips the click.
            case "click": Active<Button>(rest)?.onClick.Invoke(); break;
            case "toggle":
                Toggle toggle = Active<Toggle>(rest);
                if (toggle) toggle.isOn = !toggle.isOn;
                break;
            // The name must be a KeyCode member, such as Escape, or Enum.Parse throws.
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(rest)); break;
            // Seconds become whole frames, truncated, read with a dot as the decimal sign whatever
            // the system culture; a wait shorter than one frame gives 0, and Math.Max below still
            // runs one frame.
            case "wait": frames = (int)(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) / Engine.frameTime); break;
            case "look": break;
            default: Console.WriteLine("commands: over X Z, down, up, click NAME, toggle NAME, key Escape, wait SECONDS, look"); break;
        }
        // Every command, look and unknown ones included, advances at least one frame, stopping
        // early once quit is set.
        for (int i = 0; i < Math.Max(1, frames) && !Engine.quit; i++)
            Engine.Frame();
        // A newly loaded scene is shown after its first frame.
        if (SceneManager.GetActiveScene().buildIndex != scene) Engine.Frame();
        // Printed after the frames, so look shows the state they left.
        if (words[0] == "look") Look();
    }

    /// <summary>
    /// Every active object's component of type T, in Engine.objects order; GetComponent takes only
    /// the first one on each object.
    /// </summary>
    static IEnumerable<T> Active<T>() { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null); }

    static T Active<T>(string name) where T : Component
    {
        // With repeated names, the earliest object in Engine.objects wins.
        T found = Active<T>().FirstOrDefault(c => c.name == name);
        if (found == null) Console.WriteLine("no " + typeof(T).Name + " " + name);
        return found;
    }

    /// <summary>
    /// World x and z, which match the layout column and row while the scene root stays at the
    /// origin.
    /// </summary>
    static string Cell(Node n) { return n.transform.position.x + "," + n.transform.position.z; }

    static void Look()
    {
        // Each dog prints as its start's letter, then each node's cell with the tube piece on it,
        // (Clone) removed from copied names, then whether its head is one of its bowls.
        if (GameManager.instance)
            foreach (Connection c in GameManager.instance.connections)
                Console.WriteLine("dog " + c.start.name + ":" + string.Concat(c.nodes.Select(n => " " + Cell(n) + (n.doggoPiece ? " " + n.doggoPiece.name.Replace("(Clone)", "") : ""))) + (c.fed ? " (fed)" : ""));
        foreach (Text t in Active<Text>()) Console.WriteLine(t.name + ": " + t.text);
        // Open or closed is read from the animator's MenuOpen bool.
        foreach (OptionsMenuHandler o in Active<OptionsMenuHandler>()) Console.WriteLine("options " + (o.anim.GetBool("MenuOpen") ? "open" : "closed"));
        Console.WriteLine("mixer:" + string.Concat(mixer.exposed.Select(e => " " + e.Key + " " + e.Value)));
        Console.WriteLine("buttons: " + string.Join(" ", Active<Button>().Select(b => b.name)));
        Console.WriteLine("toggles: " + string.Join(" ", Active<Toggle>().Select(t => t.name + (t.isOn ? " (on)" : " (off)"))));
    }

    static GameObject Make(string name, Transform parent, float x = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each button also gets the click sound handler. Callers pass null for onClick when the
    /// listener lives on a component made after the button, and add it themselves, as the Exit and
    /// EndLevel buttons do.
    /// </summary>
    static Button Button(string name, Transform parent, Action onClick)
    {
        GameObject go = Make(name, parent);
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        go.AddComponent<ButtonSoundEventHandler>();
        return button;
    }

    // A scene's objects wake together when its root becomes active, as a scene load does.
    static Transform Root()
    {
        // Emptied first, so over cannot find the previous level's cells.
        cells.Clear();
        var root = new GameObject("Scene");
        // Built inactive so no component wakes until the scene's final SetActive(true), after
        // every field is set; Lock.Awake, for one, reads nodes that are filled in after
        // AddComponent.
        root.SetActive(false);
        Transform sounds = Make("GlobalSounds", root.transform).transform;
        GlobalSounds global = sounds.gameObject.AddComponent<GlobalSounds>();
        global.source = sounds.gameObject.AddComponent<AudioSource>();
        // These are the names PlayGlobal looks up; a name not listed here plays nothing.
        foreach (string clip in new[] { "Accept", "Reject", "Bark", "ShortBark", "Dig", "EatHam", "EatFood" })
            global.clips.Add(new AudioClip { name = clip });
        return root.transform;
    }

    static void MainMenu()
    {
        Transform root = Root();
        Transform canvas = Make("Canvas", root).transform;
        canvas.gameObject.AddComponent<CanvasScaler>();
        canvas.gameObject.AddComponent<CanvasScaleChanger>();
        Label("Version", canvas).gameObject.AddComponent<VersionNumberUpdater>();
        Label("WebGLOnly", canvas, "Play in the browser").gameObject.AddComponent<OnlyShowOnWebGL>();

        GUILevelSwapper swapper = Make("LevelSelect", canvas).AddComponent<GUILevelSwapper>();
        // Twenty level buttons numbered 1 to 20, each with its Text on the same object, which
        // GetComponentInChildren also searches; LevelSelectButton.Start adds the listener that
        // loads the level, so none is passed here.
        for (int i = 1; i <= 20; i++)
        {
            Button level = Button("LevelButton" + i, swapper.transform, null);
            level.gameObject.AddComponent<Text>();
            level.gameObject.AddComponent<LevelSelectButton>().levelIndex = i;
        }
        swapper.incrementUpButton = Button("PageUp", canvas, swapper.IncrementUpLevels).gameObject;
        swapper.incrementDownButton = Button("PageDown", canvas, swapper.IncrementDownLevels).gameObject;

        GameObject options = Make("Options", canvas);
        OptionsMenuHandler handler = options.AddComponent<OptionsMenuHandler>();
        handler.anim = options.AddComponent<Animator>();
        Button("OptionsButton", canvas, handler.OpenMenu);
        foreach (bool music in new[] { true, false })
        {
            GameObject go = Make(music ? "Music" : "Sound", options.transform);
            Toggle toggle = go.AddComponent<Toggle>();
            UIAudioMuter muter = go.AddComponent<UIAudioMuter>();
            muter.mixer = mixer;
            muter.isMusic = music;
            toggle.onValueChanged.AddListener(music ? muter.ToggleMusicChannel : muter.ToggleSfxChannel);
            // Added after the muter's listener, so each change sets the channel first and then
            // keeps the options menu open.
            toggle.onValueChanged.AddListener(on => handler.KeepOpen());
            go.AddComponent<ButtonSoundEventHandler>();
        }

        GameObject quitWindow = Make("QuitWindow", canvas);
        QuitGameWindow quit = quitWindow.AddComponent<QuitGameWindow>();
        Button("Quit", quitWindow.transform, quit.Quit);
        Button("Back", quitWindow.transform, quit.GoBack);
        // The quit window starts hidden; the Exit button's ToggleBetweenWindows switches it.
        quitWindow.SetActive(false);
        Button exitButton = Button("Exit", canvas, null);
        ToggleBetweenWindows exit = exitButton.gameObject.AddComponent<ToggleBetweenWindows>();
        exit.windowToToggle = quitWindow;
        exitButton.onClick.AddListener(exit.toggle);

        Purchaser purchaser = Make("Store", root).AddComponent<Purchaser>();
        Button("RemoveAds", canvas, purchaser.BuyRemoveAds);
        Button("Restore", canvas, purchaser.RestorePurchases);
        root.gameObject.SetActive(true);
    }

    static void Level(int level)
    {
        Transform root = Root();
        GameManager manager = Make("GameManager", root).AddComponent<GameManager>();
        manager.highlightSize = 0.05f;
        // Two colours; GetDogColour cycles through them, so a third dog would reuse the first.
        manager.dogColours.AddRange(new[] { new Color(0.9f, 0.5f, 0.2f), new Color(0.3f, 0.6f, 0.9f) });
        SparklerManager sparklers = Make("Sparklers", root).AddComponent<SparklerManager>();
        sparklers.effects.Add(Make("HeartBurst", sparklers.transform).AddComponent<ParticleSystem>());

        GameObject prefabs = Make("Prefabs", root);
        // Inactive holder for the tube templates and the tutorial label, so the templates
        // themselves never take part in play.
        prefabs.SetActive(false);
        var pieces = new Dictionary<string, GameObject>();
        foreach (string kind in new[] { "straight", "left", "right", "down", "up" })
            (pieces[kind] = Make(kind, prefabs.transform)).AddComponent<Renderer>();

        var starts = new Dictionary<char, StartNode>();
        var bowls = new Dictionary<char, EndNode>();
        var holes = new Dictionary<char, Portal>();
        // Odd levels use the first layout and even ones the second: level 1 gives (1 + 1) % 2 = 0,
        // level 2 gives 1.
        string[] rows = layouts[(level + 1) % 2];
        for (int z = 0; z < rows.Length; z++)
        {
            // Reset for each row, so a lock never spans two rows.
            Lock run = null;
            for (int x = 0; x < rows[z].Length; x++)
            {
                char c = rows[z][x];
                if (c == ' ') continue;
                GameObject go = cells[(x, z)] = Make(x + "," + z, root, x, z);
                if (c == '>')
                {
                    // A > starts a new lock at the row's start or after any other character, and
                    // joins the current lock after another >: in a.>>.A the cells at x 2 and 3
                    // form one lock, in that order. The x == 0 test keeps x - 1 in range.
                    if (x == 0 || rows[z][x - 1] != '>') run = Make("Lock", root).AddComponent<Lock>();
                    run.nodes.Add(go.AddComponent<Node>());
                }
                else if (c == '*')
                {
                    go.AddComponent<Bulb>();
                    Make("Treat", go.transform).AddComponent<AnimateObject>();
                }
                else if (char.IsDigit(c))
                {
                    Portal hole = go.AddComponent<Portal>();
                    // The second cell with a digit gets otherEnd set to the first: in b.1.1B the
                    // portal at 4,2 points to the one at 2,2.
                    if (holes.TryGetValue(c, out Portal other)) hole.otherEnd = other;
                    holes[c] = hole;
                }
                else if (char.IsUpper(c))
                {
                    EndNode bowl = bowls[c] = go.AddComponent<EndNode>();
                    bowl.bowlRend = Make("Bowl", go.transform).AddComponent<Renderer>();
                    bowl.eatingEmitters = Make("EatingEmitters", go.transform);
                    bowl.eatingEmitters.AddComponent<ParticleSystem>();
                    bowl.eatingEmitters.SetActive(false);
                }
                else if (char.IsLower(c))
                {
                    // Named by its letter, which look prints as the dog's name.
                    go.name = c.ToString();
                    StartNode start = starts[c] = go.AddComponent<StartNode>();
                    start.secondaryColour = Color.white;
                    start.straightTubePrefab = pieces["straight"];
                    start.leftTubePrefab = pieces["left"];
                    start.rightTubePrefab = pieces["right"];
                    start.downTubePrefab = pieces["down"];
                    start.upTubePrefab = pieces["up"];
                    start.doggoFrontParent = Make("Front", go.transform);
                    start.doggoBackParent = Make("Back", go.transform);
                    start.doggoFrontParent.AddComponent<PupAnimEventHandler>();
                    start.frontAnim = Dog(start.doggoFrontParent);
                    start.backAnim = Dog(start.doggoBackParent);
                }
                else
                    go.AddComponent<Node>();
            }
        }
        // Each start is given the bowl of its upper-case letter, so a gets A; a letter with no
        // matching bowl throws KeyNotFoundException.
        foreach (var start in starts)
            start.Value.ends.Add(bowls[char.ToUpper(start.Key)]);

        Transform canvas = Make("Canvas", root).transform;
        Label("Treats", canvas).gameObject.AddComponent<BulbCounterUI>();
        Label("Level", canvas).gameObject.AddComponent<GUILevelNumberTextElement>();
        Make("FPS", canvas).AddComponent<FPScounterUGUI>();
        Label("AdBanner", canvas, "Ad").gameObject.AddComponent<GUIHideIfNoAd>();
        GameObject winScreen = Label("WinScreen", canvas, "Well done!").gameObject;
        Button menu = Button("MainMenu", winScreen.transform, null);
        menu.onClick.AddListener(menu.gameObject.AddComponent<GUIGoToMainMenu>().GoToMainMenu);
        // The win screen and the EndLevel button start hidden; GameManager shows the button once
        // every dog is fed, and its click calls UIEndLevelButton.ProgressScreen, which holds the
        // win screen.
        winScreen.SetActive(false);
        Button endButton = Button("EndLevel", canvas, null);
        UIEndLevelButton end = endButton.gameObject.AddComponent<UIEndLevelButton>();
        end.winScreen = winScreen;
        endButton.onClick.AddListener(end.ProgressScreen);
        endButton.gameObject.SetActive(false);
        manager.endLevelButton = endButton.gameObject;
        // Only level 1 gets the tutorial.
        if (level == 1)
        {
            UITutorialAdder tutorial = Make("TutorialAdder", root).AddComponent<UITutorialAdder>();
            tutorial.canvas = canvas.gameObject;
            tutorial.uITutorialPrefab = Label("Tutorial", prefabs.transform, "Drag the dog to its bowl").gameObject;
        }
        // Wakes the whole level at once, after every link above is in place.
        root.gameObject.SetActive(true);
    }

    // A dog's placeholder model, whose animator picks a random idle when it starts.
    static Animator Dog(GameObject part)
    {
        part.AddComponent<Renderer>();
        Animator animator = part.AddComponent<Animator>();
        animator.defaultStateBehaviours.Add(new SMB_RandomizeInt { intParameter = "Idle", maxValue = 3 });
        return animator;
    }
}
