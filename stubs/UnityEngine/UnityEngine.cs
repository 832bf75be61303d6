// A stand-in for the Unity engine, which can't run here: only the members that the game's scripts,
// the example and the tests call. Engine plays the part of Unity's player loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int framesPerSecond = 60;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> kept = new List<GameObject>();
        internal static List<(MonoBehaviour behaviour, string methodName, int frame)> invokes = new List<(MonoBehaviour, string, int)>();
        internal static int frame;

        public static void NewScene()
        {
            objects.RemoveAll(o => !kept.Contains(o));
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                frame++;
                foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
                foreach (MonoBehaviour b in Behaviours())
                {
                    Call(b, "Update");
                }
                foreach (var invoke in invokes.Where(v => v.frame <= frame).ToList())
                {
                    invokes.Remove(invoke);
                    if (objects.Contains(invoke.behaviour.gameObject))
                        Call(invoke.behaviour, invoke.methodName);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Call(Component component, string methodName, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(component, args.Take(method.GetParameters().Length).ToArray());
        }
    }

    public class Object
    {
        public static void Destroy(GameObject obj)
        {
            // Removes the object at once, whereas Unity destroys it only at the end of the current
            // frame.
            Engine.objects.Remove(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            Engine.kept.Add(target);
        }

        public static implicit operator bool(Object exists)
        {
            return Engine.objects.Contains(exists as GameObject ?? (exists as Component)?.gameObject);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            // Only sets the flag. Unity would also call OnEnable or OnDisable on the object's
            // scripts.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake runs here even on an inactive object. Unity waits until the object is first
            // activated.
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no script defines is ignored silently here. Unity by default logs
            // an error that the message had no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            // Counts the delay in frames at 60 per second, rounded, instead of measuring elapsed
            // time as Unity does.
            Engine.invokes.Add((this, methodName, Engine.frame + (int)Math.Round(time * Engine.framesPerSecond)));
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(v => v.behaviour == this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    // Holds its rotation as Euler angles, each kept in 0 to 360, as Unity reports them.
    public struct Quaternion
    {
        internal Vector3 eulerAngles;
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation.eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }

    public class Animator : Component
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return integers.GetValueOrDefault(name);
        }
    }

    public class Rigidbody2D : Component
    {
        bool sleeping;

        public void Sleep()
        {
            // The body stays asleep until WakeUp is called. Unity wakes a sleeping body by itself
            // on contact or force, and this stub simulates no physics.
            sleeping = true;
        }

        public void WakeUp()
        {
            sleeping = false;
        }

        public bool IsSleeping()
        {
            return sleeping;
        }
    }

    public class AudioSource : Component
    {
        public int timesPlayed;

        public void Play()
        {
            timesPlayed++;
            Console.WriteLine("sound: " + gameObject.name);
        }
    }

    // Keeps its values in a small file in the working directory, so that they last from one start to the next.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = Read();
            values[key] = value;
            File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
        }

        public static int GetInt(string key)
        {
            return Read().GetValueOrDefault(key);
        }

        static Dictionary<string, int> Read()
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
