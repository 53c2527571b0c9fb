// Stand-in for the Unity engine, not Unity itself: only the members that the scripts in src/ call,
// and the engine's own part that the example and the tests drive (Engine.Frame, Engine.SendMessage).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        /// <summary>
        /// Stays null unless set, while a new Unity GameObject starts with the name "New Game
        /// Object".
        /// </summary>
        public string name;

        public GameObject()
        {
            all.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Invoke(component, "Awake");
            return component;
        }
    }

    public class MonoBehaviour
    {
        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// Does nothing here; in Unity the object is kept when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(GameObject target)
        {
        }

        // Unity runs a coroutine to its first yield at once, then on each frame.
        public void StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = (IEnumerator)Engine.Invoke(this, methodName, value);
            if (routine.MoveNext())
                Engine.coroutines.Add((this, methodName, routine));
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
        }
    }

    // The engine's loop, played by the example and the tests.
    public static class Engine
    {
        internal static readonly List<(MonoBehaviour owner, string name, IEnumerator routine)> coroutines =
            new List<(MonoBehaviour, string, IEnumerator)>();

        // One frame: its touches, each Began at the given point; then coroutines go on; then LateUpdate.
        public static void Frame(params Vector2[] taps)
        {
            Input.touches = taps.Select(p => new Touch { phase = TouchPhase.Began, position = p }).ToArray();
            foreach (var c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && !c.routine.MoveNext())
                    coroutines.Remove(c);
            }
            foreach (MonoBehaviour component in GameObject.all.SelectMany(o => o.components).ToList())
                Invoke(component, "LateUpdate");
            Input.touches = new Touch[0];
        }

        // What UnitySendMessage reaches: the method of that name on the components of the objects of that name.
        public static void SendMessage(string objectName, string methodName, string message)
        {
            foreach (GameObject o in GameObject.all.Where(o => o.name == objectName).ToList())
            {
                foreach (MonoBehaviour component in o.components.ToList())
                    Invoke(component, methodName, message);
            }
        }

        internal static object Invoke(MonoBehaviour component, string methodName, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method == null ? null : method.Invoke(component, args);
        }
    }

    public static class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary and are lost when the process ends, while Unity's
        /// PlayerPrefs keeps them between runs.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>
        /// Releases nothing here; in Unity Dispose frees the Java object reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    // Reaches the C# stand-in class of that Java name (stubs/Android.cs), choosing the overload by the arguments' types.
    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            CallStatic<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            MethodInfo method = type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length
                && m.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(fits => fits));
            return (T)method.Invoke(null, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)type.GetField(fieldName).GetValue(null);
        }
    }
}
