// A plain stand-in for the Unity engine: what the scripts call, and what the example and tests use to play its part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3 { x = v.x, y = v.y };

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        // Degrees about z, then x, then y, as Unity turns them.
        public static Quaternion Euler(Vector3 e)
        {
            float k = MathF.PI / 180;
            var q = System.Numerics.Quaternion.CreateFromYawPitchRoll(e.y * k, e.x * k, e.z * k);
            return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode
    {
        E
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new();

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // The one scene, which every new GameObject joins.
    public static class Scene
    {
        public static readonly List<GameObject> objects = new();

        static readonly List<(IEnumerator e, float at)> routines = new();
        static float time;

        internal static void Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(o, args);

        // Runs a coroutine to its next yield; Step resumes it once that wait is over.
        internal static void Run(IEnumerator e)
        {
            if (e.MoveNext())
            {
                routines.Add((e, time + (e.Current is WaitForSeconds w ? w.seconds : 0)));
            }
        }

        // One frame: Start once for each component, then Update and FixedUpdate, then the coroutines that are due.
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            time += dt;
            var all = objects.SelectMany(o => o.components).ToArray();
            foreach (var c in all.Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            // Update and FixedUpdate each run exactly once per Step, Update first, both seeing
            // deltaTime equal to dt; Unity runs FixedUpdate on its own fixed timestep, zero or
            // more times per frame before Update, with deltaTime giving fixedDeltaTime there.
            foreach (var method in new[] { "Update", "FixedUpdate" })
            {
                foreach (var c in all)
                {
                    Call(c, method);
                }
            }
            foreach (var r in routines.Where(r => time >= r.at).ToArray())
            {
                routines.Remove(r);
                Run(r.e);
            }
        }
    }

    public class Object
    {
        public string name;

        // Components are not copied: the scene's prefabs carry none.
        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var g = new GameObject(original.name + "(Clone)") { tag = original.tag };
            g.transform.position = position;
            g.transform.rotation = rotation;
            return g;
        }

        /// <summary>
        /// The object leaves the scene at once here; Unity destroys it only at the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(GameObject g) => Scene.objects.Remove(g);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new();

        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            // The transform is not put in components, so GetComponent<Transform>() gives null
            // here, unlike Unity.
            transform = new Transform { gameObject = this };
            Scene.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Scene.Call(c, "Awake");
            Scene.Call(c, "OnEnable");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string method, params object[] value)
        {
            foreach (var c in components.ToArray())
            {
                Scene.Call(c, method, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // No hierarchy here: an object is its own only child.
        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Scene.Run(routine);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>
        /// Velocity changes at once by force times deltaTime, as for a unit mass, and never moves
        /// the transform; Unity applies the force, scaled by mass, in its physics step, which also
        /// moves the body.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = velocity + force * Time.deltaTime;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> flags = new();

        public void SetBool(string name, bool value) => flags[name] = value;

        public bool GetBool(string name) => flags.GetValueOrDefault(name);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Component { }

    public class Collision2D
    {
        public Transform transform;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        // The input device's one movement value, which every enabled action reads.
        public static Vector2 movement;

        bool enabled;

        public void Enable() => enabled = true;

        public T ReadValue<T>() where T : struct => enabled ? (T)(object)movement : default;
    }
}
