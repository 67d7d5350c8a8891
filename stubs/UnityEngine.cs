// Stand-in for the UnityEngine members that the scripts call, not the engine: one scene of
// GameObjects, frames played by the host through Engine.PlayFrame, coroutines, and JSON handed
// on to System.Text.Json. No physics or rendering: the host sends triggers with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    }

    public struct Quaternion
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * (random.Next(16777217) / 16777216f);
    }

    public static class Application
    {
        public static string persistentDataPath = Path.GetDirectoryName(AppContext.BaseDirectory);
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields writes only public fields, unlike Unity's
        /// JsonUtility, which also writes private fields marked SerializeField.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Unity keeps the target across scene loads; this stub loads no scenes, so the call does
        /// nothing.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static void Destroy(GameObject obj, float t = 0f)
        {
            if (t > 0f)
            {
                obj.destroyAt = Time.time + t;
                return;
            }
            // With no delay the object leaves the scene at once, unlike Unity, which defers
            // destruction until after the current Update loop.
            obj.destroyed = true;
            Engine.scene.Remove(obj);
        }

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = false };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            // Clones always come out active here, unlike Unity, where a copy of an inactive
            // original stays inactive.
            copy.SetActive(true);
            return copy;
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;
        public void Translate(Vector3 translation) => position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        public bool activeSelf = true;
        internal bool destroyed;
        internal float destroyAt = float.MaxValue;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.scene.Add(this);
        }

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            SetActive(activeSelf);
            return component;
        }

        /// <summary>
        /// Awake runs once, when a behaviour is on an active object for the first time.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => value && !b.awoken).ToList())
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
        }

        /// <summary>
        /// Calls the method on every component and stays silent when none has it, unlike Unity,
        /// whose default options log an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToList())
            {
                component.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Call(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    public class Rigidbody2D : Component
    {
    }

    public class Collider2D : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator body, float time)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void Clear()
        {
            scene.Clear();
            routines.Clear();
            Time.time = 0f;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                routines.Add((owner, body, Time.time + (body.Current is WaitForSeconds wait ? wait.seconds : 0f)));
            }
        }

        /// <summary>
        /// Routines whose wait is over resume first, so one started in this frame waits for the next.
        /// </summary>
        public static void PlayFrame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            // Waiting coroutines resume here before Start and Update, whereas Unity resumes
            // WaitForSeconds coroutines after Update.
            foreach (var routine in routines.Where(r => r.time <= Time.time).ToList())
            {
                routines.Remove(routine);
                if (!routine.owner.gameObject.destroyed)
                {
                    Resume(routine.owner, routine.body);
                }
            }
            List<MonoBehaviour> behaviours = scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && !b.gameObject.destroyed))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf && !b.gameObject.destroyed))
            {
                behaviour.Call("Update");
            }
            foreach (GameObject obj in scene.Where(o => o.destroyAt <= Time.time).ToList())
            {
                Object.Destroy(obj);
            }
        }
    }
}
