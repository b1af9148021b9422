// The short host that does the engine's part for the scripts in src/: it registers what each scene
// holds, starts at "start", feeds the commands typed on stdin as input and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
    // Map marks by kind, the later ones drawn over the earlier ones on a shared cell.
    static readonly string[] Marked = { "Wall", "SpecialWall", "ItemFly", "ItemRandomMove", "ItemReverse",
        "ItemDark", "ItemMapView", "EndFlag", "Enemy", "Player" };
    /// <summary>
    /// Each character matches the kind at the same index in Marked, and a higher index wins a
    /// shared cell.
    /// </summary>
    const string Marks = "#%frvdmXEP";

    public static void Main(string[] args)
    {
        // Any argument equal to "--android" selects the Android platform.
        Start(args.Contains("--android"));
        Console.Write(Show());
        string line;
        // Stops at the end of input or once a frame has set quit. A screen is printed after every
        // command, including rejected ones.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.Write(Show());
        }
    }

    /// <summary>
    /// Registers the scenes and opens the main menu on the desktop or the Android platform.
    /// </summary>
    public static void Start(bool android)
    {
        // The platform is set before any scene is built, so the scripts see it from their first
        // calls.
        Engine.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        // Tilt and quit are reset so that Start can run again in the same process, as the tests
        // do.
        Engine.acceleration = default;
        Engine.quit = false;
        Engine.Scenes["start"] = () =>
        {
            new GameObject("Menu").AddComponent<Next>();
            new GameObject("Exit").AddComponent<ExitMazeRunner>();
        };
        Engine.Scenes["direction"] = () => new GameObject("Menu").AddComponent<DirectionNext>();
        Engine.Scenes["direction2"] = () => new GameObject("Menu").AddComponent<MainOrStart>();
        // Scene "2" builds the same objects as "direction2".
        Engine.Scenes["2"] = Engine.Scenes["direction2"];
        Engine.Scenes["save"] = Maze;
        Engine.Load("start");
        // One frame runs the menu's Start and OnGUI, so the first screen already lists its
        // buttons.
        Engine.Frame();
    }

    static void Maze()
    {
        CreateCube maze = new GameObject("GameObject").AddComponent<CreateCube>();
        // Engine.Prefab keeps these objects out of the scene. Only copies made by Instantiate join
        // it.
        maze.wall = Engine.Prefab("Wall");
        maze.specialWall = Engine.Prefab("SpecialWall");
        maze.ItemFly = Prefab<ItemFlyControl>("ItemFly");
        maze.ItemRandomMove = Prefab<ItemRandomMoveControl>("ItemRandomMove");
        maze.ItemReverse = Prefab<ItemReverseControl>("ItemReverse");
        maze.ItemDark = Prefab<ItemDarkControl>("ItemDark");
        maze.ItemMapView = Prefab<ItemMapViewControl>("ItemMapView");
        maze.Enemy = Prefab<Enemy>("Enemy");
        // The tag is set on the prefab, and Instantiate copies it to each enemy.
        maze.Enemy.tag = "Enemy";
        maze.Enemy.AddComponent<NavMeshAgent>();
        maze.EndFlag = Prefab<EndBehaviourScript>("EndFlag");

        GameObject ball = new GameObject("Player");
        // With a scale of 0.7 and an item's scale of 1, the ball touches an item when the centres
        // are closer than 0.5 × (0.7 + 1) = 0.85.
        ball.transform.position = new Vector3(1, 0, 1);
        ball.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        ball.AddComponent<Collider>();
        Player player = ball.AddComponent<Player>();
        player.ItemSound = new AudioClip { name = "ItemSound" };

        GameObject main = new GameObject("Main Camera");
        player.mCamera = main.AddComponent<Camera>();
        main.AddComponent<CameraBehaviourScript>().target = ball.transform;
        GameObject map = new GameObject("MapCamera");
        // Only Main Camera starts on. The other three cameras are turned on by scripts.
        map.AddComponent<Camera>().enabled = false;
        // A 90-degree turn about x points the camera's forward (0, 0, 1) straight down, to (0, -1,
        // 0).
        map.transform.rotation = Quaternion.Euler(90, 0, 0);
        GameObject top = new GameObject("TopCamera");
        top.AddComponent<Camera>().enabled = false;
        top.AddComponent<TopCamera>().target = ball.transform;
        GameObject person = new GameObject("PersonCamera");
        person.AddComponent<Camera>().enabled = false;
        person.AddComponent<PersonCamera>().target = ball.transform;
        GameObject light = new GameObject("PlayerSpotlight");
        light.AddComponent<Light>();
        light.AddComponent<PlayerLight>().target = ball.transform;
        GameObject enemyLight = new GameObject("EnemySpotlight");
        enemyLight.AddComponent<Light>();
        enemyLight.AddComponent<EnemyLight>();
        new GameObject("ViewButton").AddComponent<ViewButton>();
        new GameObject("Exit").AddComponent<ExitMazeRunner>();
    }

    /// <summary>
    /// The Collider added here lets every copy of the prefab take part in trigger checks.
    /// </summary>
    static GameObject Prefab<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<Collider>();
        prefab.AddComponent<T>();
        return prefab;
    }

    /// <summary>
    /// Runs one command: click X Y (from the top left), tilt X Y, back or wait N.
    /// </summary>
    public static void Command(string line)
    {
        // Extra spaces are dropped. An empty line gives no first word, falls through the switch
        // and prints the help line.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture makes "0.5" parse the same in any locale. A missing argument throws
        // IndexOutOfRangeException and a bad one throws FormatException. Both are caught below.
        float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
        try
        {
            switch (word.FirstOrDefault())
            {
                case "click":
                    // Y is flipped because the engine's mouse origin is at the bottom left. "click
                    // 400 470" becomes (400, 130).
                    Engine.mousePosition = new Vector3(Number(1), Screen.height - Number(2), 0);
                    // The first frame sees the click. The second clears it and, if the click
                    // loaded a scene, runs that scene's Start and OnGUI.
                    Engine.mouseUp = true;
                    Engine.Frame();
                    Engine.mouseUp = false;
                    Engine.Frame();
                    return;
                case "tilt":
                    Engine.acceleration = new Vector3(Number(1), Number(2), 0);
                    Engine.Frame();
                    return;
                case "back":
                    // Escape is held for exactly one frame.
                    Engine.keys.Add(KeyCode.Escape);
                    Engine.Frame();
                    Engine.keys.Remove(KeyCode.Escape);
                    return;
                case "wait":
                    // N is truncated, so "wait 2.9" runs 2 frames and zero or a negative N runs
                    // none. The loop stops early on quit.
                    for (int i = (int)Number(1); i > 0 && !Engine.quit; i--)
                        Engine.Frame();
                    return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
        }
        // Reached only for an unknown or missing command, or for one whose numbers fail to parse.
        Console.WriteLine("commands: click X Y, tilt X Y, back, wait N");
    }

    /// <summary>
    /// The screen as text: scene, cameras and lights on, buttons, and in the maze the ball and a map.
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder("scene: " + Engine.scene + "\n");
        // A missing Camera or Light gives null, which is not true, so such objects are left out.
        text.Append("on: " + string.Join(", ", Engine.Objects
            .Where(o => o.GetComponent<Camera>()?.enabled == true || o.GetComponent<Light>()?.enabled == true)
            .Select(o => o.name)) + "\n");
        foreach ((string label, Rect rect) in Engine.Buttons)
            text.Append($"button {label}: x {rect.x}, y {rect.y}, {rect.width} x {rect.height}\n");
        GameObject ball = GameObject.Find("Player");
        // The map is drawn only in the maze scene, and only while a Player object exists.
        if (Engine.scene != "save" || ball == null)
            return text.ToString();

        text.Append("ball: " + ball.transform.position + "\n");
        int width = StaticValue.width, height = StaticValue.height;
        char[,] map = new char[width, height];
        for (int x = 0; x < width; x++)
            for (int z = 0; z < height; z++)
                map[x, z] = '.';
        foreach (GameObject obj in Engine.Objects)
        {
            // Copies are named "Wall(Clone)" and so on, so the suffix is removed before lookup. A
            // name that is not in Marked gives -1 and is skipped.
            int kind = Array.IndexOf(Marked, obj.name.Replace("(Clone)", ""));
            // Positions are rounded to the nearest cell. For example, x = 3.54 falls in column 4.
            int x = (int)MathF.Round(obj.transform.position.x), z = (int)MathF.Round(obj.transform.position.z);
            // An empty cell '.' has an index of -1 in Marks, so any kind fills it. A later kind
            // replaces an earlier one: an enemy (8) on a fly item (2) shows as E.
            if (kind >= 0 && x >= 0 && z >= 0 && x < width && z < height && Marks.IndexOf(map[x, z]) < kind)
                map[x, z] = Marks[kind];
        }
        // Rows are printed from the highest z down, so z grows up the text and x grows to the
        // right.
        for (int z = height - 1; z >= 0; z--)
        {
            for (int x = 0; x < width; x++)
                text.Append(map[x, z]);
            text.Append('\n');
        }
        return text.ToString();
    }
}
