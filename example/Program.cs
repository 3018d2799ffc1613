// The start: a console program that does the engine host's part. It builds the persistent UI root
// and the AudioController, registers the builders of the scenes MainMenu and GameScene, loads
// MainMenu, then reads commands from standard input (see the README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Beans.Audio;
using Beans.GUI;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main sends every input line to Command, which drives frames through Engine; Make, Child, Solid
/// and Trigger build objects, and Wake activates the roots that Make has collected in built since
/// the last Wake.
/// </summary>
public static class Program
{
    /// <summary>
    /// Ground and Floor are put on this layer, and the enemy's groundLayer mask is 1 &lt;&lt; 8 =
    /// 256, so that mask covers only them; the Bridge is given no layer here.
    /// </summary>
    const int GroundLayer = 8;
    /// <summary>
    /// Make adds each root here and Wake activates and empties the list. Boot and BuildGameScene
    /// must each end with Wake, or their roots stay inactive and their scripts never wake.
    /// </summary>
    static readonly List<GameObject> built = new();

    public static void Main()
    {
        // Numbers print with '.' as the decimal mark on any machine, for example BGMVolume=-12.5dB
        // in show.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        var quit = false;
        Boot();
        // When Application.quitting fires, quit is set and the loop ends before the next line is
        // read. End of input, where ReadLine gives null, ends it too.
        Application.quitting += () => quit = true;
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Boot()
    {
        // MainMenu's builder makes no objects, so what that scene shows comes from the roots Boot
        // makes itself.
        Engine.RegisterScene("MainMenu", () => { });
        Engine.RegisterScene("GameScene", BuildGameScene);

        var ui = Make("UIRoot", 0, 0);
        foreach (var canvas in new[] { "Background", "Normal", "PopUp" })
        {
            // The three canvases are added before UIManager, and the whole tree stays inactive
            // until Wake. This way UIManager wakes with its children already present.
            Child(ui, canvas, 0, 0).AddComponent<Canvas>();
        }
        ui.AddComponent<UIManager>();

        var audio = Make("AudioController", 0, 0);
        Child(audio, "BGM", 0, 0).AddComponent<AudioSource>();
        Child(audio, "SFX", 0, 0).AddComponent<AudioSource>();
        var controller = audio.AddComponent<AudioController>();
        // Only these two names exist in the mixer, and show reads back exactly them. GetFloat or
        // SetFloat on any other name returns false.
        controller.globalAudioMixer = new AudioMixer("BGMVolume", "SFXVolume");
        controller.MainMenuBGMLoop_List = new[] { Resources.Load<AudioClip>("Audio/BGM/MainMenu1"), Resources.Load<AudioClip>("Audio/BGM/MainMenu2") };
        controller.BattleBGM_List = new[] { "Battle1", "Battle2" };
        // All fields are set before activation, so the Awake and OnEnable of UIManager and
        // AudioController see the wiring.
        Wake();

        SceneManager.LoadScene("MainMenu");
        // LoadScene only requests the scene. Run(0) still runs one frame (Run runs at least one),
        // and a pending scene is built at the start of a frame.
        Engine.Run(0);
    }

    // A line it cannot read gets one line saying so.
    public static void Command(string line)
    {
        // Empty entries are dropped, so "key   space" parses like "key space".
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float value = 0;
        // number is true only when there are at least two words and the last one parses. For "wait
        // 0.5", value is 0.5. For a line of one word, value stays 0.
        var number = w.Length > 1 && float.TryParse(w[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        // A blank line gives null here, matches no case, and falls to default.
        switch (w.FirstOrDefault())
        {
            case "key" when w.Length == 2:
                // Press marks the key for the next frame, and Run(0) runs exactly that frame, so
                // the key reads as down for one frame.
                Engine.Press(w[1]);
                Engine.Run(0);
                break;
            case "axis" when w.Length > 2 && number:
                // An axis name may contain spaces. For "axis Mouse X 0.5", w[1..^1] is Mouse and
                // X, joined to "Mouse X", and value is 0.5.
                Engine.SetAxis(string.Join(" ", w[1..^1]), value);
                break;
            case "click" when w.Length == 2:
                var button = Active<Button>(w[1]);
                if (button == null)
                {
                    Console.WriteLine($"no active button {w[1]}");
                    break;
                }
                // Invoking onClick calls the listeners directly. The frame that follows lets any
                // scene load or coroutine they start make progress.
                button.onClick.Invoke();
                Engine.Run(0);
                break;
            case "set" when w.Length == 3 && number:
                // As a player's hand would: the control's value changes and its onValueChanged fires.
                var slider = Active<Slider>(w[1]);
                var dropdown = Active<TMP_Dropdown>(w[1]);
                var toggle = Active<Toggle>(w[1]);
                // When several controls share the name, the slider wins, then the dropdown, then
                // the toggle.
                if (slider != null)
                {
                    slider.value = value;
                }
                else if (dropdown != null)
                {
                    // The cast truncates: "set Quality 2.7" selects index 2.
                    dropdown.value = (int)value;
                }
                else if (toggle != null)
                {
                    // Any non-zero value turns the toggle on, and only 0 turns it off.
                    toggle.isOn = value != 0;
                }
                else
                {
                    Console.WriteLine($"no active control {w[1]}");
                    break;
                }
                Engine.Run(0);
                break;
            case "wait" when w.Length == 2 && number:
                // Run rounds seconds × 60 to whole frames: "wait 0.5" runs 30 frames, and "wait
                // 0.001" rounds to 0 but still runs 1.
                Engine.Run(value);
                break;
            case "show" when w.Length == 1:
                var mixer = AudioController.Instance.globalAudioMixer;
                mixer.GetFloat("BGMVolume", out var bgm);
                mixer.GetFloat("SFXVolume", out var sfx);
                // The "0.#" format keeps at most one decimal, so -80 prints as -80dB.
                Console.WriteLine($"scene={SceneManager.GetActiveScene().name} timeScale={Time.timeScale}"
                    + $" screen={Screen.width}x{Screen.height} fullScreen={Screen.fullScreen} BGMVolume={bgm:0.#}dB SFXVolume={sfx:0.#}dB");
                // Only roots are passed in, because Show walks each root's children itself.
                foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                {
                    Show(root, 0);
                }
                break;
            default:
                Console.WriteLine($"cannot read: {line}");
                break;
        }
    }

    /// <summary>
    /// Prints one line per active object, indented two spaces per level of depth, and then visits
    /// its children in order.
    /// </summary>
    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            // Returning here also skips every child, so no part of an inactive subtree is printed.
            return;
        }
        var line = $"{new string(' ', 2 * depth)}{t.name} {Pair(t.position)}";
        // When an object has both a legacy Text and a TMP_Text, the legacy Text's string is the
        // one printed.
        var text = t.GetComponent<Text>()?.text ?? t.GetComponent<TMP_Text>()?.text;
        if (!string.IsNullOrEmpty(text))
        {
            line += $" \"{text}\"";
        }
        var sprite = t.GetComponent<Image>()?.sprite;
        if (sprite != null)
        {
            line += $" [{sprite.name}]";
        }
        line += t.GetComponent<Slider>() is Slider slider ? $" value={slider.value:0.##}" : "";
        line += t.GetComponent<Toggle>() is Toggle toggle ? $" isOn={toggle.isOn}" : "";
        line += t.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown ? $" value={dropdown.value}" : "";
        var source = t.GetComponent<AudioSource>();
        if (source != null && source.isPlaying && source.clip != null)
        {
            line += $" playing={source.clip.name}";
        }
        var renderer = t.GetComponent<SpriteRenderer>();
        // The colour comes from the SpriteRenderer first, then Text, then TMP_Text. When none
        // exists, color is null, the lifted comparison below is false, and no alpha is printed.
        var color = renderer?.color ?? t.GetComponent<Text>()?.color ?? t.GetComponent<TMP_Text>()?.color;
        // Only a colour that is not fully opaque is printed; a fade to 0.5 prints alpha=0.5.
        if (color?.a < 1)
        {
            line += $" alpha={color.Value.a:0.##}";
        }
        var texture = renderer?.material.mainTextureOffset ?? Vector2.zero;
        // A zero texture offset and a zero collider offset are left out, so lines carry only
        // values that differ from the default.
        line += texture.Equals(Vector2.zero) ? "" : $" textureOffset={Pair(texture)}";
        var offset = t.GetComponent<Collider2D>()?.offset ?? Vector2.zero;
        line += offset.Equals(Vector2.zero) ? "" : $" offset={Pair(offset)}";
        var animator = t.GetComponent<Animator>();
        if (animator != null)
        {
            // Each integer parameter the Animator has been given is appended as " name=value".
            line += string.Concat(Engine.Integers(animator).Select(i => $" {i.Key}={i.Value}"));
        }
        Console.WriteLine(line);
        foreach (Transform child in t)
        {
            Show(child, depth + 1);
        }
    }

    /// <summary>
    /// At most two decimals and no trailing zeros: (1.234, -0.5) prints as (1.23, -0.5).
    /// </summary>
    static string Pair(Vector2 v) => $"({v.x:0.##}, {v.y:0.##})";

    /// <summary>
    /// With Unity's FindObjectsOfType, inactive objects are skipped. When several objects share the
    /// name, the last one found is returned.
    /// </summary>
    static T Active<T>(string name) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().LastOrDefault(c => c.name == name);

    // ---------------- The game scene ---------------- //

    static void BuildGameScene()
    {
        // Solid returns the collider, so the layer can be set in the same statement.
        Solid(Make("Ground", 0, -3, "Ground"), 24, 1).gameObject.layer = GroundLayer;
        Solid(Make("Floor", 0, -0.75f, "Ground"), 6, 0.5f).gameObject.layer = GroundLayer;
        Solid(Make("Bridge", 7, -0.75f, "birdge"), 3, 0.3f);
        Trigger(Make("Ladder", -3.5f, -1, "Ladder"), 1, 3);
        // ResetLine lies at y = -6 and KillLine at y = -9, both 60 wide, below the ground at y =
        // -3.
        Trigger(Make("ResetLine", 0, -6), 60, 0.5f).gameObject.AddComponent<resetline>();
        Trigger(Make("KillLine", 0, -9), 60, 0.5f).gameObject.AddComponent<deadline>();

        // Player1 starts at x = -8 facing right, and Player2 at x = 8 facing left.
        var p1 = Player("Player1", -8, true, "fire1", "swallow1");
        var p2 = Player("Player2", 8, false, "fire2", "swallow2");
        Make("Born1", -8, -2).AddComponent<Born>().playerControl = p1.GetComponent<PlayerControl>();
        Make("Born2", 8, -2).AddComponent<Born>().playerControl = p2.GetComponent<PlayerControl>();
        Make("Resurrection", 0, 0).AddComponent<Resurrection>();
        // 90 replaces the field's default of 120, so the GameOverMenu opens after 90 seconds of
        // scaled time.
        Make("Timer", 0, 0).AddComponent<InGameTimer>().timeleft = 90;
        Make("GameControl", 0, 0).AddComponent<GameControl>();

        var coin = Make("Coin", -5, -2);
        Trigger(coin, 0.5f, 0.5f);
        // The img reference is a SpriteRenderer added to the same object.
        coin.AddComponent<Coin>().img = coin.AddComponent<SpriteRenderer>();
        var gem = Make("Gem", -10, -2);
        Trigger(gem, 0.5f, 0.5f);
        gem.AddComponent<femstone>().img = gem.AddComponent<SpriteRenderer>();

        var enemy = Make("Enemy", 1, 0, "Enemy");
        enemy.AddComponent<Rigidbody2D>();
        Solid(enemy, 1, 1);
        var check = enemy.AddComponent<PhysicsCheck>();
        // Each probe sits 0.6 from the centre, which is 0.1 past the edge of the enemy's 1 × 1
        // box, and each has radius 0.15.
        check.bottomOffset = new Vector2(0, -0.6f);
        check.leftOffset = new Vector2(-0.6f, 0);
        check.rightOffset = new Vector2(0.6f, 0);
        check.topOffset = new Vector2(0, 0.6f);
        check.checkRaduis = 0.15f;
        check.groundLayer = 1 << GroundLayer;
        var patrol = enemy.AddComponent<Enemy>();
        patrol.img = enemy.AddComponent<SpriteRenderer>();
        // EnemyStart is its own root at the enemy's starting point (1, 0), so it does not move
        // with the enemy.
        patrol.starttran = Make("EnemyStart", 1, 0).transform;
        // As a child, the checkpoint's (0.6, -0.55) is relative to the enemy and moves with it.
        var edge = Child(enemy, "checkpoint", 0.6f, -0.55f);
        Trigger(edge, 0.2f, 0.2f);
        edge.AddComponent<checkpoint>().enemy = patrol;

        var fish = Make("FishSpawner", 0, 0).AddComponent<Fish>();
        var fishPrefab = Resources.Load<GameObject>("Prefabs/fish");
        fish.fish = new FishGenerator[5];
        for (int i = 0; i < 5; i++)
        {
            // Generator i sits at x = -9.6 + 4.8i, which gives -9.6, -4.8, 0, 4.8 and 9.6.
            var generator = Make("FishGenerator" + (i + 1), -9.6f + 4.8f * i, -4).AddComponent<FishGenerator>();
            generator.FishPrefab = fishPrefab;
            // Each border is a 4.8-wide band from -12 + 4.8i to -7.2 + 4.8i, with y running from 0
            // to -4.5. The five bands join up to cover x from -12 to 12; for i = 2 the band is
            // -2.4 to 2.4.
            generator.Border_LeftTop = new Vector2(-12 + 4.8f * i, 0);
            generator.Border_RightButtom = new Vector2(-7.2f + 4.8f * i, -4.5f);
            generator.SetMaxHeight = 3;
            generator.SetMinDist = 2;
            generator.SetMaxDist = 4;
            fish.fish[i] = generator;
        }

        var windmill = Make("Windmill", 11, -1.5f);
        Trigger(windmill, 1, 2);
        windmill.AddComponent<Animator>();
        windmill.AddComponent<windmill>();
        var boat = Make("ship", -6, 4).AddComponent<ship>();
        // The ship starts 12 units from ShipEnd, so at ship's default speed of 1 it takes 12
        // seconds of scaled time to arrive once started.
        boat.endpoint = Make("ShipEnd", 6, 4).transform;

        Trigger(Make("Water", 0, -5), 24, 1).gameObject.AddComponent<water>();
        Trigger(Make("WaterFall", 5, -1.5f), 1, 3).gameObject.AddComponent<WaterFall>();
        var slime = Make("slim", -10, 0);
        Solid(slime, 1.5f, 0.3f);
        slime.AddComponent<slim>().point = new[] { Make("SlimPoint1", -10, 0).transform, Make("SlimPoint2", -10, 2).transform };

        var background = Make("Background", 0, 0);
        background.AddComponent<SpriteRenderer>();
        // moveSpeed is private and [SerializeField]: the inspector's value
        typeof(BackGround).GetField("moveSpeed", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(background.AddComponent<BackGround>(), new Vector2(0.1f, 0));
        // z = -10 puts the camera in front of the z = 0 plane where everything is built.
        var view = Make("Main Camera", 0, 0).AddComponent<CameraPositioning>();
        view.transform.position = new Vector3(0, 0, -10);
        view.Player1 = p1;
        view.Player2 = p2;
        var tip = Make("TextTip", 0, 3);
        tip.AddComponent<TMP_Text>().text = "Shoot the windmill!";
        tip.AddComponent<TextTip>();
        var teach = Make("Tip", 0, 2);
        teach.AddComponent<Tip>().TeachText = teach.AddComponent<Text>();
        // All scene roots are activated together here, after the wiring, so each script's Awake
        // sees its references already set.
        Wake();
    }

    static GameObject Player(string name, float x, bool faceRight, string bullet, string swallowZone)
    {
        var go = Make(name, x, -2, "Player");
        // The x scale is -1 for a right-facing player. In Unity's transform math, that scale turns
        // the gun's local x of -0.9 into +0.9 in world x, and likewise for the swallow zone at
        // local -1.
        go.transform.localScale = new Vector3(faceRight ? -1 : 1, 1, 1);
        go.AddComponent<Rigidbody2D>().gravityScale = 2;
        Solid(go, 1, 1);
        go.AddComponent<SpriteRenderer>();
        var player = go.AddComponent<PlayerControl>();
        player.anim = go.AddComponent<Animator>();
        player.face = faceRight;
        // The list starts empty, not null.
        player.SwallowableObj = new List<GameObject>();
        // Each player loads its own bullet prefab, for example Prefabs/fire1 for Player1.
        player.bullet = Resources.Load<GameObject>("Prefabs/" + bullet);
        player.fish = Resources.Load<GameObject>("Prefabs/fisheffect");
        player.gun = Child(go, "gun", -0.9f, 0).transform;
        player.gun.localEulerAngles = new Vector3(0, faceRight ? 0 : 180, 0);
        go.AddComponent<PlayerHp>().playerControl = player;
        var swallow = Child(go, swallowZone, -1, 0);
        Trigger(swallow, 1, 1);
        swallow.AddComponent<SwallowA>().player = player;
        var feet = Child(go, "feet", 0, -0.5f);
        Trigger(feet, 0.8f, 0.2f);
        feet.AddComponent<PlayerRoot>().player = player;
        return go;
    }

    // ---------------- Building ---------------- //

    // Roots are built inactive and woken together once wired, as a loaded scene is.
    static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        // The tag defaults to "Untagged" when none is given.
        var go = new GameObject(name) { tag = tag };
        // The object is deactivated before any component is added, so no script on it wakes until
        // Wake runs.
        go.SetActive(false);
        go.transform.position = new Vector3(x, y, 0);
        built.Add(go);
        return go;
    }

    /// <summary>
    /// Children are not added to built. They keep their own active flag set, so they come alive
    /// when their root is activated.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        var go = new GameObject(name);
        // The parent is set first, so the position that follows is relative to the parent.
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void Wake()
    {
        built.ForEach(go => go.SetActive(true));
        // Clearing the list means the Wake in BuildGameScene activates only the scene's own roots,
        // not Boot's again.
        built.Clear();
    }

    static BoxCollider2D Solid(GameObject go, float width, float height)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static BoxCollider2D Trigger(GameObject go, float width, float height)
    {
        var box = Solid(go, width, height);
        box.isTrigger = true;
        return box;
    }
}
