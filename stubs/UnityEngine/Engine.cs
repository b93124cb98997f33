// Stand-in for the Unity engine: GameObjects, MonoBehaviours, Invoke, coroutines and the
// frame loop that the scripts rely on. Engine.Frame runs one frame; nothing is drawn.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    public static class Engine
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Routine> routines = new List<Routine>();
        static List<Routine> invokes = new List<Routine>();
        static double time;
        static long frame;

        // Unloads the scene: forgets every behaviour, Invoke and coroutine.
        public static void Clear()
        {
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
        }

        // Runs one frame of deltaTime seconds: Start and Update, then due Invokes, then due coroutines.
        public static void Frame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.gameObject.activeSelf)
                {
                    if (!b.started)
                    {
                        b.started = true;
                        b.Call("Start");
                    }
                    b.Call("Update");
                }
            }
            foreach (Routine r in invokes.ToArray())
            {
                if (r.due <= time)
                {
                    invokes.Remove(r);
                    r.owner.Call(r.name);
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && r.frame < frame && r.due <= time)
                {
                    Step(r);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string name, float delay)
        {
            // A missing method throws MissingMethodException here at once; Unity only logs an
            // error.
            owner.Method(name);
            invokes.Add(new Routine { owner = owner, name = name, due = time + delay });
        }

        internal static void Step(Routine r)
        {
            if (r.body.MoveNext())
            {
                WaitForSeconds wait = r.body.Current as WaitForSeconds;
                r.due = time + (wait != null ? wait.seconds : 0);
                r.frame = frame;
            }
            else
            {
                routines.Remove(r);
            }
        }
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public string name;
        public IEnumerator body;
        public double due;
        public long frame;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null)
                {
                    AddComponent(r.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
                // Awake runs at once even when the object is inactive, where Unity waits until it
                // is activated; OnEnable is never called here.
                b.Call("Awake");
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
            {
                Engine.routines.RemoveAll(r => r.owner.gameObject == this);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal MethodInfo Method(string name, bool optional = false)
        {
            MethodInfo m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null && !optional)
            {
                throw new MissingMethodException(GetType().Name, name);
            }
            return m;
        }

        // Calls the method if there is one, as Unity calls Awake, Start and Update.
        internal object Call(string name)
        {
            // Exceptions from these calls leave Frame and reach the caller, where Unity logs them
            // and goes on with the frame.
            return Method(name, true)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        /// <summary>
        /// Returns nothing, unlike Unity's, which returns a Coroutine that can be yielded or
        /// stopped.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Method(methodName);
            Routine r = new Routine { owner = this, name = methodName, body = (IEnumerator)Call(methodName) };
            Engine.routines.Add(r);
            Engine.Step(r);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// The result stays below max here, while Unity's float Range can return max itself.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}
