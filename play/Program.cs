// The console host: does Unity's part for the game's scripts. It builds the scenes in code, sends
// the scripts' messages as Unity would, turns typed commands into mouse, collision and button
// events, and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The constructor loads the game scene, so the first Show already lists a level. The loop ends
// when ReadLine gives null at the end of input.
Host host = new Host();
Console.Write(host.Show());
while (Console.ReadLine() is string line)
{
    Console.Write(host.Run(line));
}

public class Host
{
    /// <summary>
    /// Maps a command word to the method sent to the screen's script. The object named
    /// "&lt;word&gt; button" goes along as the argument.
    /// </summary>
    static readonly Dictionary<string, string> buttons = new() {
        ["speaker"] = "onSpeakerClicked", ["music"] = "onMusicClicked",
        ["next"] = "onNextLevelClicked", ["again"] = "onPlayAgainClicked", ["back"] = "onBackButtonClicked" };
    /// <summary>
    /// Time.time is rebuilt from this real clock plus the seconds added by wait commands, so a wait
    /// moves game time on without sleeping.
    /// </summary>
    readonly Stopwatch clock = Stopwatch.StartNew();
    float waited;
    /// <summary>
    /// The tile the simulated mouse is holding, from its first drag until drop.
    /// </summary>
    GameObject held;
    /// <summary>
    /// Tile and clip pairs that were touching at the last Touch, so an exit message goes only to a
    /// pair that was in contact.
    /// </summary>
    readonly HashSet<(GameObject, GameObject)> contacts = new();

    public Host()
    {
        Application.platform = RuntimePlatform.Android;
        // Must be set before LoadLevel, which calls it to create the scene's objects.
        Application.build = Build;
        Time.time = 0;
        Application.LoadLevel("bgfractions_add_on_numberline");
    }

    /// <summary>
    /// Null wherever the scene has no manager, for instance on the end screen or the menu.
    /// </summary>
    public static bgManager_add_fractions_on_numberline Game => GameObject.Find("manager")?.GetComponent<bgManager_add_fractions_on_numberline>();
    /// <summary>
    /// Works for hidden objects too, because the stub's Find also returns inactive objects.
    /// </summary>
    public static bool Shows(string name) => GameObject.Find(name).activeSelf;
    public static string Icon(string button) => GameObject.Find(button + " button").GetComponent<Image>().sprite.name;
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => new GameObject(name, parent).AddComponent<T>();

    void Build(string scene)
    {
        // A load replaces every object, so pairs from the old scene are dropped here.
        contacts.Clear();
        if (scene == "endScreen_add_fractions_on_numberline")
        {
            var end = Add<endScreenManager_add_fractions_on_numberline>("end screen");
            end.total_time_txt = Add<Text>("total time", end.gameObject);
            end.gameObject.AddComponent<AudioSource>();
            end.NextLevel = new GameObject("next level", end.gameObject);
            end.mouseClick = new AudioClip("click", 0.3f);
            end.navigation = new AudioClip("navigation", 0.5f);
        }
        // The end screen has been built by this point, and any other name, such as the menu, gets
        // an empty scene.
        if (scene != "bgfractions_add_on_numberline")
        {
            return;
        }
        var game = Add<bgManager_add_fractions_on_numberline>("manager");
        game.questionClips = new();
        game.answers = new();
        // One right mark and one wrong mark are shared by all three tiles, and both start hidden.
        GameObject right = new("right mark"), wrong = new("wrong mark"), tiles = new("tiles");
        right.SetActive(false);
        wrong.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            GameObject clip = new("clip " + (i + 1)) { tag = "GameController" };
            // Clips sit at x = -3, 0 and 3 on y = 0, and each tile sits 3 units below its column,
            // so no tile starts within Near's one-unit reach of any clip.
            clip.transform.position = new Vector3(3 * i - 3, 0, 0);
            clip.AddComponent<validationValues_add_fractions_on_numberline>();
            clip.AddComponent<Animator>();
            game.questionClips.Add(clip);

            var answer = Add<answerText_add_fractions_on_numberline>("tile " + (i + 1), tiles);
            answer.transform.position = new Vector3(3 * i - 3, -3, 0);
            GameObject canvas = Add<Canvas>("canvas", answer.gameObject).gameObject;
            answer.upText1 = Add<Text>("upText1", canvas);
            answer.upText2 = Add<Text>("upText2", canvas);
            answer.downText1 = Add<Text>("downText1", canvas);
            answer.downText2 = Add<Text>("downText2", canvas);
            answer.ansText = Add<Text>("ansText", canvas);
            answer.gameObject.AddComponent<SpriteRenderer>();
            answer.gameObject.AddComponent<AudioSource>();
            answer.right_mc = right;
            answer.wrong_mc = wrong;
            answer.clipTransform = answer.GetComponent<RectTransform>();
            answer.GameInstance = answer.bgManager = game;
            answer.correct = new AudioClip("correct");
            answer.wrong = new AudioClip("wrong");
            answer.colllisionSound = new AudioClip("collision");
            game.answers.Add(answer);
        }
        var ui = Add<speaker_and_music_Controller_Script_faon>("ui");
        ui.speakerButton = Add<Image>("speaker button", ui.gameObject).gameObject;
        ui.speakerButton.GetComponent<Image>().sprite = ui.right_speaker = new Sprite("speaker on");
        ui.wrong_speaker = new Sprite("speaker off");
        ui.musicButton = Add<Image>("music button", ui.gameObject).gameObject;
        ui.musicButton.GetComponent<Image>().sprite = ui.right_music = new Sprite("music on");
        ui.wrong_music = new Sprite("music off");
        // The panel is added after both buttons, so it starts as the third child of ui; Show
        // reports when it has become the first.
        var panel = Add<order_add_in_layer>("panel", ui.gameObject);
        panel.panelRectTransform = panel.GetComponent<RectTransform>();
        // Awake on the music controller starts or stops this source when the scene loads.
        Add<AudioSource>("music").gameObject.AddComponent<MusicController_fractions_on_numberline>();
    }

    /// <summary>Sends one typed command as Unity would, runs one frame and returns what the player sees.</summary>
    public string Run(string command)
    {
        // Extra spaces are dropped. An empty line leaves name as "", which falls through to the
        // help text.
        string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = w.FirstOrDefault() ?? "";
        var game = Game;
        // Cleared so Show lists only the sounds of this one command.
        AudioSource.played.Clear();
        Time.time = (float)clock.Elapsed.TotalSeconds + waited;
        // TILE must be 1 to 3 and CLIP 0 to 3 with the three clips built. "drag 1 4", or a drag
        // off the game screen, gets the help text and runs no frame.
        if (name == "drag" && w.Length == 3 && int.TryParse(w[1], out int t) && int.TryParse(w[2], out int c)
            && game != null && t >= 1 && t <= game.answers.Count && c >= 0 && c <= game.questionClips.Count)
        {
            // A tile that is still held is only moved on.
            if (held != game.answers[t - 1].gameObject)
            {
                // The mouse is first put on the tile itself, with the button down for this frame
                // only, so OnMouseDown sees a press over the tile.
                held = game.answers[t - 1].gameObject;
                Input.mousePosition = Camera.main.WorldToScreenPoint(held.transform.position);
                Input.buttonDown = true;
                held.SendMessage("OnMouseDown");
            }
            // Clip 0 is a spot above the line, on no clip.
            Input.mousePosition = Camera.main.WorldToScreenPoint(c == 0 ? new Vector3(0, 3, 0) : game.questionClips[c - 1].transform.position);
            // The target position is in screen pixels: clip 2 at (0,0) gives (0,0), and CLIP 0
            // gives (0,300).
            held.SendMessage("OnMouseDrag");
            // Touch runs after the message, so it compares the positions as the script left them.
            Touch();
        }
        else if (name == "drop")
        {
            // A drop with nothing held sends nothing but still runs a frame.
            held?.SendMessage("OnMouseUp");
            held = null;
            Touch();
        }
        else if (name == "panel")
        {
            GameObject.Find("panel")?.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
        }
        else if (buttons.TryGetValue(name, out string method))
        {
            (GameObject.Find("ui") ?? GameObject.Find("end screen"))?.SendMessage(method, GameObject.Find(name + " button"));
        }
        else if (name == "escape")
        {
            Input.key = KeyCode.Escape;
        }
        else if (name == "wait")
        {
            // waited goes up before the time is rebuilt, so this frame already sees the extra
            // second and can resume a WaitForSeconds(1) started just before.
            Time.time = (float)clock.Elapsed.TotalSeconds + ++waited;
        }
        else
        {
            return "commands: drag TILE CLIP (CLIP 0: off the line), drop, speaker, music, panel, wait, next, again, back, escape\n";
        }
        // A snapshot, because an Update may load a level and clear the list. The old objects still
        // get this frame's Update.
        foreach (GameObject o in GameObject.scene.ToList())
        {
            o.SendMessage("Update");
        }
        // Coroutines are collected after all Updates, from whatever scene is loaded by then, and
        // resumed after them.
        foreach (MonoBehaviour b in GameObject.scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
        {
            b.RunCoroutines();
        }
        // Mouse press and key last one frame.
        Input.buttonDown = false;
        Input.key = KeyCode.None;
        return Show();
    }

    // Unity's 2D physics: a tile and a clip touch while they are less than a unit apart each way;
    // all partings are sent before the contacts.
    void Touch()
    {
        var game = Game;
        // Every tile paired with every clip, nine pairs here. The query is lazy, so each loop
        // below checks positions afresh.
        var pairs = game?.answers.SelectMany(a => game.questionClips.Select(c => (a.gameObject, c))) ?? [];
        // Remove is true only for a pair that was in contact, so each parting is sent once.
        foreach (var p in pairs.Where(p => !Near(p) && contacts.Remove(p)))
        {
            Collide(p, "OnCollisionExit2D");
        }
        // Add records a new contact, but "|| true" keeps pairs already in contact too, so every
        // touching pair gets OnCollisionStay2D on each Touch, with no separate enter message.
        foreach (var p in pairs.Where(p => Near(p) && (contacts.Add(p) || true)))
        {
            Collide(p, "OnCollisionStay2D");
        }
    }

    static void Collide((GameObject, GameObject) p, string message)
    {
        // Each side receives the other object as the collision's gameObject.
        p.Item1.SendMessage(message, new Collision2D { gameObject = p.Item2 });
        p.Item2.SendMessage(message, new Collision2D { gameObject = p.Item1 });
    }

    static bool Near((GameObject, GameObject) p)
    {
        Vector3 d = p.Item1.transform.position - p.Item2.transform.position;
        // For example, a tile at (0,-0.22) against the clip at (0,0) gives d = (0,-0.22):
        // touching. A tile at (0,-3) is not.
        return Math.Abs(d.x) < 1 && Math.Abs(d.y) < 1;
    }

    public string Show()
    {
        string s = "scene: " + Application.loadedLevelName;
        var game = Game;
        if (game != null)
        {
            s += ", level " + bgManager_add_fractions_on_numberline.CurrentLevel;
            foreach (GameObject clip in game.questionClips)
            {
                var v = clip.GetComponent<validationValues_add_fractions_on_numberline>();
                // A "Finish" tag means filled. Otherwise transition 1 on the clip's Animator means
                // a tile is over it.
                string state = clip.tag == "Finish" ? "filled" : clip.GetComponent<Animator>().GetInteger("transition") == 1 ? "selected" : "free";
                s += $"\n{clip.name}: {state}, jumps {v.Value1}/{v.Value3} then {v.Value2}/{v.Value4}";
            }
            foreach (var a in game.answers)
            {
                s += $"\n{a.gameObject.name}: {a.upText1.text}/{a.downText1.text} + {a.upText2.text}/{a.downText2.text}{(a.gameObject.tag == "Finish" ? ", placed" : "")}";
            }
            // Only one mark is reported, and the right mark is checked first.
            s += Shows("right mark") ? "\nright mark shows" : Shows("wrong mark") ? "\nwrong mark shows" : "";
            s += "\nmusic " + (GameObject.Find("music").GetComponent<AudioSource>().isPlaying ? "plays" : "is off");
            s += $"; icons: {Icon("speaker")}, {Icon("music")}";
            // Earlier siblings are drawn first in Unity's UI, so a panel in first place lies
            // behind the buttons.
            s += GameObject.Find("ui").transform.children[0].gameObject.name == "panel" ? "; panel drawn behind the buttons" : "";
        }
        if (Application.loadedLevelName.StartsWith("endScreen"))
        {
            s += "\n" + GameObject.Find("total time").GetComponent<Text>().text + "\nNext Level " + (Shows("next level") ? "shows" : "is hidden");
        }
        if (Application.loadedLevelName == "Main")
        {
            s += "\nYou have left for the menu.";
        }
        if (AudioSource.played.Count > 0)
        {
            s += "\nsounds: " + string.Join(", ", AudioSource.played);
        }
        return s + "\n\n";
    }
}
