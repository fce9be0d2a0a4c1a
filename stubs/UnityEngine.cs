// Stand-in for the Unity engine: only the members that MainScript and Constnt call, plus Engine,
// the host's side (one frame at a time, the scene builder, a log of what was played). There is no
// renderer, no UI event system, no collision and no touch input: a sprite is a blank rectangle.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static System.Action Builder;
        public static List<string> Log = new List<string>();
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<IEnumerator> routines = new List<IEnumerator>();
        internal static bool loading;

        public static void Note(string what)
        {
            Log.Add(what);
            System.Console.WriteLine("  * " + what);
        }

        // Takes a built object (and its children) out of the scene, so that it serves as a prefab.
        public static void Prefab(GameObject prefab)
        {
            prefab.Remove();
        }

        // One frame: a pending scene load, Start, then (unless paused) FixedUpdate and gravity, then coroutines.
        public static void Frame(bool mouseHeld)
        {
            if (loading)
            {
                loading = false;
                scene.Clear();
                routines.Clear();
                Builder();
            }
            Input.previous = Input.held;
            Input.held = mouseHeld;
            // Start runs here on every behaviour not yet started, active or not, whereas Unity
            // waits until the object is active and the script enabled.
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // Only FixedUpdate is called, exactly once a frame, checking only the object's own
            // active flag and not its parents' or the script's enabled flag; Unity checks both and
            // also calls Update and LateUpdate each frame.
            if (Time.timeScale > 0)
            {
                Time.deltaTime = 0.02f;
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.gameObject.activeSelf)
                    {
                        Call(b, "FixedUpdate");
                    }
                }
                foreach (GameObject o in scene.ToArray())
                {
                    Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                    if (body != null && o.activeSelf)
                    {
                        body.velocity.y += -9.81f * body.gravityScale * Time.deltaTime;
                        o.transform.position += body.velocity * Time.deltaTime;
                    }
                }
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            // Coroutines resume once a frame whatever they yield, so WaitForSeconds waits a single
            // frame, and they keep running after their object is deactivated or destroyed, where
            // Unity stops them.
            foreach (IEnumerator routine in routines.ToArray())
            {
                if (!routine.MoveNext())
                {
                    routines.Remove(routine);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject o in scene.ToArray())
            {
                foreach (Component c in o.components)
                {
                    if (c is MonoBehaviour)
                    {
                        all.Add((MonoBehaviour)c);
                    }
                }
            }
            return all;
        }

        static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                m.Invoke(b, null);
            }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// The copy keeps the original's name and gets rotation zero whatever is passed, whereas
        /// Unity appends (Clone) to the name and applies the rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = (original as GameObject).Copy(null);
            copy.transform.position = position;
            copy.transform.eulerAngles = Vector3.zero;
            return copy as T;
        }

        /// <summary>
        /// Removal is immediate and works only on a GameObject, whereas Unity delays destruction to
        /// the end of the frame; a removed child also stays in its parent's child list.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).Remove();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)c;
                }
            }
            return null;
        }

        internal void Remove()
        {
            Engine.scene.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Remove();
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            copy.components.Clear();
            foreach (Component c in components)
            {
                Component k = c.Clone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.children = new List<Transform>();
            copy.transform.up = parent;
            if (parent != null)
            {
                parent.children.Add(copy.transform);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // As in Unity, the coroutine runs at once up to its first yield, then once a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.routines.Add(routine);
            }
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        float angle;
        internal Vector3 scale = new Vector3(1, 1, 1);
        internal Transform up;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return up; }
            // Assigning null throws here, where Unity unparents; a previous parent also keeps this
            // transform in its child list.
            set
            {
                Vector3 world = position;
                float z = WorldAngle();
                up = value;
                value.children.Add(this);
                position = world;
                angle = z - value.WorldAngle();
            }
        }

        public Vector3 position
        {
            get { return up == null ? local : up.ToWorld(local); }
            set { local = up == null ? value : up.FromWorld(value); }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        // Only z turns; the angle read back is normalised into 0..360 as Unity's is.
        public Vector3 eulerAngles
        {
            get { return new Vector3(0, 0, ((WorldAngle() % 360) + 360) % 360); }
            set { angle = value.z - (up == null ? 0 : up.WorldAngle()); }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(Vector3 translation)
        {
            position += Turn(translation, WorldAngle());
        }

        float WorldAngle()
        {
            return angle + (up == null ? 0 : up.WorldAngle());
        }

        internal Vector3 ToWorld(Vector3 point)
        {
            point = Turn(new Vector3(point.x * scale.x, point.y * scale.y, point.z * scale.z), angle) + local;
            return up == null ? point : up.ToWorld(point);
        }

        Vector3 FromWorld(Vector3 world)
        {
            Vector3 p = Turn((up == null ? world : up.FromWorld(world)) - local, -angle);
            return new Vector3(p.x / scale.x, p.y / scale.y, p.z / scale.z);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * System.Math.PI / 180;
            float c = (float)System.Math.Cos(r), s = (float)System.Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public class Sprite : Object
    {
        public float width = 1, height = 1, pivotX = 0.5f, pivotY = 0.5f;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite = new Sprite();
        public Color color = Color.white;

        // The world box around the sprite's four corners.
        public Bounds bounds
        {
            get
            {
                float left = -sprite.pivotX * sprite.width, bottom = -sprite.pivotY * sprite.height;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 max = min * -1;
                for (int i = 0; i < 4; i++)
                {
                    Vector3 p = transform.ToWorld(new Vector3(left + (i % 2) * sprite.width, bottom + (i / 2) * sprite.height, 0));
                    min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                    max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, (max - min) * 0.5f);
            }
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 extents)
        {
            this.center = center;
            this.extents = extents;
        }

        public bool Contains(Vector3 p)
        {
            Vector3 d = p - center;
            return System.Math.Abs(d.x) <= extents.x && System.Math.Abs(d.y) <= extents.y && System.Math.Abs(d.z) <= extents.z;
        }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        internal Vector3 velocity;
    }

    public class Camera : Component
    {
        /// <summary>
        /// Returns the first camera in the scene, without the MainCamera tag check or enabled check
        /// that Unity makes.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in Engine.scene)
                {
                    Camera camera = o.GetComponent<Camera>();
                    if (camera != null)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class Animator : Component
    {
        public string state;

        public void Play(string stateName)
        {
            if (state != stateName)
            {
                Engine.Note("animation " + stateName);
            }
            state = stateName;
        }

        public void Stop()
        {
            state = null;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Engine.Note("sound " + clip.name);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Engine.Note("vibrate");
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Engine.Note("open " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Note("log " + message);
        }

        public static void LogError(object message)
        {
            Engine.Note("error " + message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, so nothing survives the process, unlike Unity's PlayerPrefs.
        /// </summary>
        static Dictionary<string, int> saved = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return saved.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
        }

        public static void DeleteAll()
        {
            saved.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime = 0.02f;
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static bool held, previous;
        /// <summary>
        /// touchCount stays 0 and GetTouch returns a default Touch, so there is no touch input;
        /// every mouse call ignores its button number and reads the one held flag that Engine.Frame
        /// sets.
        /// </summary>
        public static int touchCount = 0;

        public static Touch GetTouch(int index)
        {
            return new Touch();
        }

        public static bool GetMouseButtonDown(int button)
        {
            return held && !previous;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !held && previous;
        }

        public static bool GetMouseButton(int button)
        {
            return held;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 p;
                do
                {
                    p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (p.x * p.x + p.y * p.y + p.z * p.z > 1);
                return p;
            }
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * System.Math.Clamp(t, 0f, 1f);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0), back = new Vector3(0, 0, -1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * System.Math.Clamp(t, 0f, 1f);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity = new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white = new Color(1, 1, 1);

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Scene 0 is the only scene: on the next frame it is built anew by Engine.Builder.
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.loading = true;
        }

        /// <summary>
        /// Does nothing here, where Unity unloads the scene.
        /// </summary>
        public static void UnloadScene(int sceneBuildIndex)
        {
        }
    }
}
