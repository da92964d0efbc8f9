// The host: plays the Unity player's part for the game's scripts. It builds the three scenes in
// code (in Unity they are scene files and prefabs), with blank named sprites, tells each Animator
// what its clips do, runs frames and turns a player's typed commands into a frame's input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds no state of its own: every command acts on the engine's static lists and the game's
/// statics, so it works on whatever scene the last frame left loaded.
/// </summary>
public static class Host
{
    public static void Main()
    {
        // Start must run first, because it installs the scene builder that every scene load goes
        // through, including the loads the game requests later.
        Start();
        string line;
        // Quitting is checked before each read, so no line is read after a quit command; end of
        // input (null) also ends the loop.
        while (!Application.Quitting && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Start()
    {
        // Set before any script runs, since the scripts size their fonts and buttons from
        // Screen.width and the game scene splits the screen into touch halves from it.
        Screen.width = 1080;
        Screen.height = 1920;
        // Engine.Load calls Application.SceneBuilder, so the builder must be assigned before scene
        // 0 is loaded.
        Application.SceneBuilder = Build;
        Engine.Load(0);
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so extra spaces between words do not shift the arguments.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // For an empty or all-space line FirstOrDefault gives null, which reaches the default
            // case and prints the command list.
            switch (w.FirstOrDefault())
            {
                case "frames": Frames(int.Parse(w[1])); break;
                case "buttons": Buttons(); break;
                case "press":
                    // N counts from 1, as Buttons prints them, and the click lands at the button's
                    // centre: the Play button at (360,1650 360x216) is clicked at (540,1758). The
                    // frame clears GUI.Click at its end, so the click is seen only in the one
                    // frame run here.
                    Rect r = GUI.Shown[int.Parse(w[1]) - 1].rect;
                    GUI.Click = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
                    Frames(1);
                    break;
                case "key":
                    // Keys are cleared at the end of each frame, so the escape press lasts exactly
                    // the one frame run here.
                    if (w[1] != "esc") throw new ArgumentException("only esc");
                    Input.Keys.Add(KeyCode.Escape);
                    Frames(1);
                    break;
                case "hold":
                    // w[1] is an object path such as "left" or "right" in the game scene. An
                    // object without a GUITexture makes GetComponent return null, and reading its
                    // inset throws NullReferenceException, which the catch reports.
                    Rect inset = Find(w[1]).GetComponent<GUITexture>().pixelInset;
                    // Centre of the inset: the left half (0,0,540,1920) gives (270,960).
                    var at = new Vector2(inset.x + inset.width / 2, inset.y + inset.height / 2);
                    // Runs N Stationary frames and then one Ended frame, so "hold left 3" runs
                    // four frames. An N of 0 or less gives only the Ended frame, and the buttons
                    // are printed once, after that last frame.
                    for (int i = int.Parse(w[2]); i > 0; i--)
                        Touch(at, new Vector2(0, 0), TouchPhase.Stationary, false);
                    Touch(at, new Vector2(0, 0), TouchPhase.Ended, true);
                    break;
                case "swipe":
                    // Moves a quarter of the screen sideways, so "left" gives dx = -270, and Swipe
                    // takes a negative delta x as the next car. Any other word throws from inside
                    // the expression.
                    float dx = (w[1] == "left" ? -1 : w[1] == "right" ? 1 : throw new ArgumentException("left or right")) * Screen.width / 4;
                    // A Moved frame carries the whole delta, then an Ended frame with no movement
                    // clears Swipe's IsSwiped, so the next swipe is accepted.
                    Touch(new Vector2(Screen.width / 2 + dx, Screen.height / 2), new Vector2(dx, 0), TouchPhase.Moved, false);
                    Touch(new Vector2(Screen.width / 2 + dx, Screen.height / 2), new Vector2(0, 0), TouchPhase.Ended, true);
                    break;
                case "contact":
                    // Sends message w[2] to each component of object w[1]. The argument is the
                    // Collider2D of object w[3], or null when there is no third word or that
                    // object has no collider. Engine.Call passes the argument only to methods that
                    // take one.
                    Find(w[1]).SendMessage(w[2], w.Length > 3 ? Find(w[3]).GetComponent<Collider2D>() : null);
                    Frames(1);
                    break;
                case "objects":
                    // Lists only objects active in the hierarchy, in tree order from each root. An
                    // object with a sprite renderer adds its sprite name and its colour cast to
                    // Color32, and a disabled collider is flagged.
                    foreach (GameObject g in Engine.All().Where(g => g.activeInHierarchy))
                    {
                        SpriteRenderer s = g.GetComponent<SpriteRenderer>();
                        Collider2D c = g.GetComponent<Collider2D>();
                        Console.WriteLine(g.path + " " + g.transform.position + (s == null ? "" : " " + s.sprite?.name + " " + (Color32)s.color)
                            + (c != null && !c.enabled ? " collider off" : ""));
                    }
                    break;
                case "quit": Application.Quit(); break;
                default:
                    Console.WriteLine("commands: frames N, buttons, press N, key esc, hold left|right N, swipe left|right, contact PATH MESSAGE [OTHER], objects, quit");
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
        {
            // Only these input-type errors are reported, and the loop in Main goes on; any other
            // exception is not caught here.
            Console.WriteLine("? " + line + ": " + e.Message);
        }
    }

    /// <summary>
    /// GameObject.Find gives null when no active object's path ends in the name. Throwing
    /// ArgumentException instead lets Run print the bad path rather than fail later.
    /// </summary>
    private static GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);

    private static void Frames(int n)
    {
        // Stops early once the game has asked to quit, so the remaining frames are skipped.
        for (int i = 0; i < n && !Application.Quitting; i++)
            Engine.Frame();
        // Prints even for "frames 0", which therefore only lists the buttons of the last frame.
        Buttons();
    }

    private static void Touch(Vector2 position, Vector2 delta, TouchPhase phase, bool last)
    {
        // Engine.Frame empties Input.touches at its end, so each call sets the one finger again
        // for exactly one frame.
        Input.touches = new[] { new Touch { position = position, deltaPosition = delta, phase = phase } };
        // Only the last touch frame prints the buttons, so a hold or a swipe prints once.
        if (last) Frames(1); else Engine.Frame();
    }

    private static void Buttons()
    {
        // GUI.Shown is cleared before each frame's OnGUI calls, so the list shows what the last
        // frame drew.
        Console.WriteLine(Application.Quitting ? "quit" : "buttons:");
        for (int i = 0; i < GUI.Shown.Count; i++)
        {
            var (r, text, color) = GUI.Shown[i];
            // Newlines in labels become spaces, so each button stays on one line.
            Console.WriteLine($" {i + 1} ({r.x:0},{r.y:0} {r.width:0}x{r.height:0}) \"{text.Replace("\n", " ")}\" {(Color32)color}");
        }
    }

    /// <summary>
    /// The object first lands among the engine's roots, then SetParent moves it under the parent.
    /// Because worldPositionStays is false, x and y stay local coordinates. A sprite is added only
    /// when a name is given.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string sprite = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y);
        if (sprite != null) g.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        return g;
    }

    /// <summary>
    /// Keys follow the Animator stub: "" runs when the object is woken, "name=value" when SetBool
    /// or SetInteger sets a new value (bools format as True and False), and a state's name on Play.
    /// Each clip runs a frame later.
    /// </summary>
    private static void Clips(GameObject g, params (string key, Action<GameObject> clip)[] clips)
    {
        Animator animator = g.AddComponent<Animator>();
        foreach (var (key, clip) in clips) animator.Clips[key] = clip;
    }

    /// <summary>
    /// A clip that sends the named method, passing value only to a method that takes an argument.
    /// </summary>
    private static Action<GameObject> Event(string method, object value = null) => g => g.SendMessage(method, value);
    /// <summary>
    /// Names count from 0, so Sprites("car", 5) gives car0 to car4, matching the car0 sprite the
    /// scenes start with.
    /// </summary>
    private static List<Sprite> Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToList();
    private static SpriteRenderer Renderer(GameObject g) => g.GetComponent<SpriteRenderer>();

    private static void Build(int level)
    {
        // Engine.Load sets Loading while this runs, so AddComponent wakes nothing until every
        // field below is filled; Awake then sees finished objects.
        Console.WriteLine("scene " + level);
        // Prefabs are kept under an inactive object, out of the running scene.
        GameObject prefabs = Make("prefabs");
        // Children of an inactive parent are inactive in the hierarchy, so WakeAll and the frame
        // loop skip their scripts. A copy made by Instantiate has no parent and its own flag on,
        // so the copy runs.
        prefabs.SetActive(false);
        if (level == 0) Menu(prefabs);
        else if (level == 1) Game(prefabs);
        else End();
    }

    private static void Menu(GameObject prefabs)
    {
        // The tables and buttons are prefabs that the menu scripts Instantiate.
        GameObject buy = Make("BuyTable", prefabs);
        BuyScript buyScript = buy.AddComponent<BuyScript>();
        buyScript.coin = new AudioClip("coin");
        // Icon is a child of the buy panel, so in each copy it points at that copy's icon.
        // References to other prefabs, such as PlayButton's fields below, keep pointing at the
        // prefabs.
        buyScript.Icon = Make("icon", buy, 0, 2, "icon");
        buyScript.SpriteIcon = new[] { "star", "magnet", "rip", "x2", "car1", "car2", "car3", "car4" }.Select(n => new Sprite(n)).ToArray();
        // The panel turns its GUI on when it appears; setting "SS" to true turns it off and sends
        // DestGo.
        Clips(buy, ("", g => g.GetComponent<BuyScript>().GUIStart = true),
            ("SS=True", g => { g.GetComponent<BuyScript>().GUIStart = false; g.SendMessage("DestGo"); }));

        GameObject skills = Make("SkillsTable", prefabs, 0, -1);
        SkillScripts skillScripts = skills.AddComponent<SkillScripts>();
        // Places four pips at x = i - 2.5, that is -1.5, -0.5, 0.5 and 1.5. Their renderers lie
        // inside the table, so each copy gets its own array of its own pips.
        skillScripts.ListBuyLevelSprites = Enumerable.Range(1, 4).Select(i => Renderer(Make("pip" + i, skills, i - 2.5f, 0, "pip"))).ToArray();
        skillScripts.UpdateButton = Renderer(Make("update", skills, 0, -1, "update"));
        skillScripts.BuyPanel = buy;
        Clips(skills, ("End=True", Event("Void_Dest")));

        GameObject cars = Make("CarTable", prefabs, 0, 2);
        cars.AddComponent<CarControllerScripts>();
        Swipe swipe = cars.AddComponent<Swipe>();
        swipe.render = Renderer(Make("car", cars, 0, 0, "car0"));
        swipe.ListSpriteCar = Sprites("car", 5);
        swipe.Lock = Make("lock", cars, 0, 0, "lock");
        // On appearing the table sends Void_CarController; setting "End" to true sends Void_Dest.
        Clips(cars, ("", Event("Void_CarController")), ("End=True", Event("Void_Dest")));

        GameObject rang = Make("RangButton", prefabs, 0, -1, "rating");
        rang.AddComponent<RangScripts>();
        Clips(rang, ("End=True", Event("Void_Dest")));

        GameObject play = Make("PlayButton", prefabs, 0, 0, "play");
        PlayScripts playScripts = play.AddComponent<PlayScripts>();
        playScripts.SkillsTable = skills;
        playScripts.CarTable = cars;
        playScripts.RangButton = rang;
        playScripts.BuyPanel = buy;
        Clips(play, ("End=True", Event("Void_End")));

        // This is the only active object in the menu scene. Its "" clip sends Void_LogoAnim one
        // frame after the scene loads.
        GameObject menu = Make("FirstMenu", null, 0, 3, "logo");
        FirstMenu firstMenu = menu.AddComponent<FirstMenu>();
        firstMenu.PlayButton = play;
        firstMenu.RangButton = rang;
        firstMenu.SkillsTable = skills;
        firstMenu.CarTable = cars;
        Clips(menu, ("", Event("Void_LogoAnim")));
    }

    private static void Game(GameObject prefabs)
    {
        GameObject road = Make("collection");
        CollectionRoads roads = road.AddComponent<CollectionRoads>();
        roads.SetActiveCollider = true;
        // Makes sixteen pieces: start, road1 to road14 and end, at indexes 0 to 15.
        var names = new[] { "start" }.Concat(Enumerable.Range(1, 14).Select(i => "road" + i)).Concat(new[] { "end" });
        roads.roads = names.Select(name =>
        {
            GameObject piece = Make(name, road, -20, 0, name);
            Make("colider", piece).AddComponent<PolygonCollider2D>();
            // Only road pieces get stars: three groups, star1 to star3, each of three stars, s1 to
            // s3. They sit at x = 2k - 4 (-2, 0, 2) and y = 3s - 6 (-3, 0, 3) within the piece.
            for (int k = 1; k <= 3 && name.StartsWith("road"); k++)
            {
                GameObject group = Make("star" + k, piece);
                for (int s = 1; s <= 3; s++)
                {
                    GameObject star = Make("s" + s, group, 2 * k - 4, 3 * s - 6, "star");
                    star.tag = "star";
                    star.AddComponent<Collider2D>();
                }
            }
            return piece;
        }).ToList();
        // Index 15 is the end piece, and the enemy sits 6 above it.
        GameObject enemy = Make("enemy", roads.roads[15], 0, 6);
        enemy.tag = "enemy";
        enemy.AddComponent<Collider2D>();

        Make("texture", null, 0, 0, "texture").AddComponent<GetTexture>();
        Make("carcolor").AddComponent<MeshRenderer>().materials = new[] { new Material() };

        List<Sprite> carSprites = Sprites("car", 5);
        GameObject player = Make("player", null, 0, -2.5f);
        GameObject car = Make("car", player, 0, 0, "car0");
        Coll coll = car.AddComponent<Coll>();
        coll.boomS = Make("boom", car, 0, 0, "boom");
        coll.boomS.SetActive(false);
        coll.ThirdRepicBufPrefab = Make("revive", prefabs, 0, 0, "revive");
        coll.GUIstylesBufs = new List<GUIStyle> { new GUIStyle(), new GUIStyle(), new GUIStyle() };
        // Setting "pos" to 1 sends SetActiveColliderCar with the argument 1.
        Clips(car, ("pos=1", Event("SetActiveColliderCar", 1)));
        car.AddComponent<Magnite>();
        car.AddComponent<Collider2D>();
        Move move = player.AddComponent<Move>();
        move.Collection = road;
        move.car = player;
        move.car1 = car;
        move.render = Renderer(car);
        move.ListSpriteCar = carSprites;
        move.LeftTexture = Make("left").AddComponent<GUITexture>();
        // The left and right GUITextures split the screen into two halves of 540 by 1920; the hold
        // command presses the centre of one.
        move.LeftTexture.pixelInset = new Rect(0, 0, Screen.width / 2, Screen.height);
        move.RightTexture = Make("right").AddComponent<GUITexture>();
        move.RightTexture.pixelInset = new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height);

        GameObject scenery = Make("generation");
        Generation generation = scenery.AddComponent<Generation>();
        generation.bg = Make("bg", scenery, 0, 0, "bg0");
        generation.bg1 = Make("bg1", scenery, 0, 0, "bg1");
        generation.bg2 = Make("bg2", scenery, 0, 0, "bg2");
        // Ten block prefabs, block0 to block9, plus Block0. When Block0 is copied, its
        // GenerationBlock's Block0 field is remapped to the copy itself. Block keeps the prefab
        // blocks, which lie outside Block0's hierarchy.
        generation.Block = Enumerable.Range(0, 10).Select(i => Make("block" + i, prefabs, 0, 0, "block" + i)).ToArray();
        generation.Block0 = Make("Block0", prefabs, 0, 0, "block");
        GenerationBlock blocks = generation.Block0.AddComponent<GenerationBlock>();
        blocks.Block = generation.Block;
        blocks.Block0 = generation.Block0;
    }

    private static void End()
    {
        GameObject table = Make("EndTable");
        EndTableScript end = table.AddComponent<EndTableScript>();
        end.render = Renderer(Make("car", table, 0, 1, "car0"));
        end.ListSpriteCar = Sprites("car", 5);
        // The table turns Star on when it appears; setting "Car" to true turns Star off and Score
        // on.
        Clips(table, ("", g => g.GetComponent<EndTableScript>().Star = true),
            ("Car=True", g => { g.GetComponent<EndTableScript>().Star = false; g.GetComponent<EndTableScript>().Score = true; }));
    }
}
