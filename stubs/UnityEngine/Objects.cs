// A plain stand-in for the engine's objects and components, not the engine: scene objects, their
// transforms and the few components that the scripts use. Nothing draws, plays or simulates.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A new object joins the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && Engine.Objects.Contains(this))
                Engine.Call(behaviour, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.tag == tag);

        internal MonoBehaviour[] Behaviours() => components.OfType<MonoBehaviour>().ToArray();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Copies the prefab into the scene: each component a copy with the same field values.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (MonoBehaviour behaviour in copy.Behaviours())
                Engine.Call(behaviour, "Awake");
            return copy;
        }

        /// <summary>
        /// The object leaves the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Degrees in [0, 360), for a rotation made about z, then x, then y.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = rotation;
                float sinX = -2 * (q.y * q.z - q.x * q.w);
                float x = MathF.Asin(Math.Clamp(sinX, -1f, 1f)), y, z = 0;
                if (MathF.Abs(sinX) < 0.9999f)
                {
                    y = MathF.Atan2(2 * (q.x * q.z + q.y * q.w), 1 - 2 * (q.x * q.x + q.y * q.y));
                    z = MathF.Atan2(2 * (q.x * q.y + q.z * q.w), 1 - 2 * (q.x * q.x + q.z * q.z));
                }
                else
                {
                    // Looking straight up or down, y and z turn about the same axis: z is taken as 0.
                    y = MathF.Atan2(2 * (q.y * q.w - q.x * q.z), 1 - 2 * (q.y * q.y + q.z * q.z));
                }
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        static float Degrees(float radians)
        {
            float degrees = radians * Quaternion.Rad2Deg % 360;
            return degrees < 0 ? degrees + 360 : degrees;
        }

        /// <summary>
        /// Turns forward toward the target, keeping the world's up.
        /// </summary>
        public void LookAt(Transform target)
        {
            Vector3 forward = (target.position - position).normalized;
            rotation = Quaternion.Euler(-MathF.Asin(forward.y) * Quaternion.Rad2Deg,
                MathF.Atan2(forward.x, forward.z) * Quaternion.Rad2Deg, 0);
        }

        /// <summary>
        /// Turns about the object's own axes.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void BroadcastMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in gameObject.Behaviours())
                Engine.Call(behaviour, methodName);
        }
    }

    /// <summary>
    /// Perspective, 60 degrees of vertical field of view, the aspect of Screen; screen origin bottom left.
    /// </summary>
    public class Camera : Component
    {
        public bool enabled = true;

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.rotation * View(position));
        }

        /// <summary>
        /// position.z is the depth in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * View(position) * position.z;
        }

        // The direction through the screen point, in the camera's own axes, with a depth of 1.
        static Vector3 View(Vector3 point)
        {
            float tan = MathF.Tan(30 / Quaternion.Rad2Deg);
            return new Vector3((2 * point.x / Screen.width - 1) * tan * Screen.width / Screen.height,
                (2 * point.y / Screen.height - 1) * tan, 1);
        }
    }

    public class Light : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// Moves its object straight toward the destination at 3.5 units a second; there is no nav mesh.
    /// </summary>
    public class NavMeshAgent : Component
    {
        Vector3? destination;

        public Vector3 nextPosition => transform.position;

        public void SetDestination(Vector3 target) => destination = target;

        internal void Move()
        {
            if (destination.HasValue)
                transform.position = Vector3.MoveTowards(transform.position, destination.Value, 3.5f * Time.deltaTime);
        }
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Console.WriteLine("played " + clip.name + " at " + position);
        }
    }

    public class GUISkin
    {
    }

    public class GUIStyle
    {
    }
}

namespace UnityEngine.SceneManagement
{
    // Named in a using of Player.cs; nothing in it is called.
    static class Placeholder
    {
    }
}

namespace UnityEngine.UI
{
    // Named in the usings of the menu scripts; nothing in it is called.
    static class Placeholder
    {
    }
}
