// A plain stand-in for the engine, not the engine: it keeps the loaded scene, runs one frame at a
// time and holds the input that the host sets. No renderer, physics solver, nav mesh, audio device
// or asset loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What the host drives: the scene list, one frame step and the input it sets.
    /// </summary>
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string scene;

        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static Vector3 mousePosition;
        public static bool mouseUp;
        public static Vector3 acceleration;
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool quit;

        public static readonly List<(string label, Rect rect)> Buttons = new List<(string, Rect)>();

        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static string levelToLoad;
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        /// <summary>
        /// Drops every scene object and builds the named scene from the list.
        /// </summary>
        public static void Load(string name)
        {
            Objects.Clear();
            destroyed.Clear();
            touching.Clear();
            levelToLoad = null;
            scene = name;
            Scenes[name]();
        }

        /// <summary>
        /// An object that is kept out of the scene, to be copied by Instantiate.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            Objects.Remove(prefab);
            return prefab;
        }

        public static void Frame()
        {
            // Objects made during a Start join the list and are started in this same pass.
            for (int i = 0; i < Objects.Count; i++)
            {
                foreach (MonoBehaviour behaviour in Objects[i].Behaviours())
                {
                    if (behaviour.started)
                        continue;
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }

            GameObject[] started = Objects.ToArray();
            foreach (GameObject obj in started)
                foreach (MonoBehaviour behaviour in obj.Behaviours())
                    Call(behaviour, "Update");
            foreach (GameObject obj in started)
                obj.GetComponent<NavMeshAgent>()?.Move();

            Triggers();

            Buttons.Clear();
            foreach (GameObject obj in Objects.ToArray())
                foreach (MonoBehaviour behaviour in obj.Behaviours())
                    Call(behaviour, "OnGUI");

            Objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (levelToLoad != null)
                Load(levelToLoad);
        }

        /// <summary>
        /// Each object with a Collider is a sphere of radius 0.5 x its scale.x; a pair that begins to
        /// overlap sends OnTriggerEnter to every behaviour of both.
        /// </summary>
        static void Triggers()
        {
            GameObject[] bodies = Objects.Where(o => o.GetComponent<Collider>() != null).ToArray();
            HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < bodies.Length; i++)
            {
                for (int j = i + 1; j < bodies.Length; j++)
                {
                    GameObject a = bodies[i], b = bodies[j];
                    float reach = 0.5f * (a.transform.localScale.x + b.transform.localScale.x);
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= reach)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (MonoBehaviour behaviour in a.Behaviours())
                        Call(behaviour, "OnTriggerEnter", b.GetComponent<Collider>());
                    foreach (MonoBehaviour behaviour in b.Behaviours())
                        Call(behaviour, "OnTriggerEnter", a.GetComponent<Collider>());
                }
            }
            touching = now;
        }

        /// <summary>
        /// Calls the named method whatever its access; where the behaviour has none, nothing happens.
        /// </summary>
        internal static void Call(MonoBehaviour target, string method, params object[] args)
        {
            target.GetType()
                .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, args);
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum KeyCode { Escape }

    public static class Application
    {
        public static RuntimePlatform platform => Engine.platform;

        public static void LoadLevel(string name) => Engine.levelToLoad = name;

        public static void Quit() => Engine.quit = true;
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public static class Input
    {
        public static Vector3 acceleration => Engine.acceleration;
        public static Vector3 mousePosition => Engine.mousePosition;

        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;

        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public static class GUI
    {
        public static GUISkin skin;

        /// <summary>
        /// Records the button and tells whether the frame's click fell inside it (origin top left).
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            Engine.Buttons.Add((text, position));
            float x = Engine.mousePosition.x, y = Screen.height - Engine.mousePosition.y;
            return Engine.mouseUp && x >= position.x && x < position.x + position.width
                && y >= position.y && y < position.y + position.height;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// The upper bound is left out.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
