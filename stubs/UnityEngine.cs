// A plain stand-in for the Unity engine: what src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public enum KeyCode
    {
        Space, KeypadEnter, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => default;
        public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a = 1);

    public struct Quaternion
    {
        /// <summary>
        /// This stub's Quaternion holds no rotation data, unlike Unity's identity, which is the
        /// quaternion (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity;
    }

    public record struct Bounds(Vector3 size);

    public record WaitForSeconds(float seconds);

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s per frame in this stub, and Time.time is derived from it; Unity measures
        /// deltaTime from each frame's real duration.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static int frameCount;
        public static float time => frameCount * deltaTime;
    }

    public static class Random
    {
        static System.Random random = new();

        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>
        /// Draws r, g and b directly at random in this stub, whereas Unity's ColorHSV draws hue,
        /// saturation and value and converts them to RGB.
        /// </summary>
        public static Color ColorHSV() => new(random.NextSingle(), random.NextSingle(), random.NextSingle());
    }

    public static class Input
    {
        public static HashSet<KeyCode> held = new(), last = new();

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);

        /// <summary>
        /// Ignores axisName in this stub and reads only the left and right arrows; Unity reads the
        /// named axis from its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0);
    }

    public static class LayerMask
    {
        public static string[] layers = new string[32];

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << Array.IndexOf(layers, n));
    }

    public static class Application
    {
        public static bool quitCalled;

        public static void Quit() => quitCalled = true;
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.components = original.components.ConvertAll(c => (Component)c.MemberwiseClone());
            copy.components.ForEach(c => c.gameObject = copy);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Removes the object at once in this stub, whereas Unity delays destruction until after
        /// the current Update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => GameObject.scene.Remove(obj);
    }

    public class GameObject
    {
        public static List<GameObject> scene = new();
        public string name, tag;
        public int layer;
        public List<Component> components = new();
        public Transform transform => GetComponent<Transform>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            scene.Add(this);
        }

        public static GameObject Find(string name) => scene.Find(o => o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(Vector3 translation) => position = new(position.x + translation.x, position.y + translation.y, position.z + translation.z);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine)
        {
            if (GameObject.scene.Contains(gameObject) && routine.MoveNext())
            {
                Engine.routines.Add((this, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat());

            IEnumerator Repeat()
            {
                for (var wait = time; ; wait = repeatRate)
                {
                    yield return new WaitForSeconds(wait);
                    Engine.Call(this, methodName);
                }
            }
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5, aspect = 16 / 9f;

        /// <summary>
        /// Returns the first Camera in the scene in this stub, whatever its tag; Unity's
        /// Camera.main looks for the camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.All<Camera>().FirstOrDefault();
    }

    public class SpriteRenderer : Component
    {
        public Color color;
        public Bounds bounds;
    }

    public class Animator : Component
    {
        public Dictionary<string, float> floats = new();

        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Component
    {
        public Vector2 size;
        public bool isTrigger;

        public bool IsTouching(Collider2D c) =>
            Math.Abs(transform.position.x - c.transform.position.x) <= (size.x + c.size.x) / 2 &&
            Math.Abs(transform.position.y - c.transform.position.y) <= (size.y + c.size.y) / 2;

        public bool IsTouchingLayers(int layerMask) => Engine.All<Collider2D>().Any(c => c != this && (layerMask >> c.gameObject.layer & 1) == 1 && IsTouching(c));
    }

    public class BoxCollider2D : Collider2D
    {
    }

    // The engine's part between the scripts' calls.
    public static class Engine
    {
        internal static List<(MonoBehaviour owner, IEnumerator routine, float time)> routines = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static List<T> All<T>() => GameObject.scene.SelectMany(o => o.components.OfType<T>()).ToList();

        public static void Call(MonoBehaviour script, string methodName, params object[] args)
        {
            if (GameObject.scene.Contains(script.gameObject))
            {
                script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            var scripts = All<MonoBehaviour>();
            var fresh = scripts.FindAll(b => !b.started);
            fresh.ForEach(b => Call(b, "Awake"));
            fresh.ForEach(b => { b.started = true; Call(b, "Start"); });
            scripts.ForEach(b => Call(b, "FixedUpdate"));

            // A solid body stops on a solid collider.
            var colliders = All<Collider2D>();
            foreach (var body in All<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.Translate(body.velocity * Time.deltaTime);
                var c = body.GetComponent<Collider2D>();
                foreach (var o in colliders.FindAll(o => body.velocity.y < 0 && o != c && !c.isTrigger && !o.isTrigger && c.IsTouching(o)))
                {
                    body.transform.position.y = o.transform.position.y + (c.size.y + o.size.y) / 2;
                    body.velocity.y = 0;
                }
            }
            var now = (from a in colliders from b in colliders where a != b && (a.isTrigger || b.isTrigger) && a.IsTouching(b) select (a, b)).ToHashSet();
            foreach (var (a, b) in now.Except(touching))
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, "OnTriggerEnter2D", b));
            }
            touching = now;

            scripts.ForEach(b => Call(b, "Update"));
            foreach (var r in routines.FindAll(r => r.time < Time.time + 0.001f))
            {
                routines.Remove(r);
                r.owner.StartCoroutine(r.routine);
            }
            Input.last = Input.held;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        static int active;

        // Handed in by the start.
        public static Action<int> builder;

        public static Scene GetActiveScene() => new(active);

        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.Clear();
            active = sceneBuildIndex;
            builder(sceneBuildIndex);
        }
    }
}
