// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour and MonoBehaviour.
// Written from what the game's scripts call. It keeps state and runs the scripts' messages; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        internal bool Destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in Unity
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = IsGone(a), bGone = IsGone(b);
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        private static bool IsGone(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.Destroyed;
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Transform root = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (root.parent != null)
                root = root.parent;
            root.gameObject.Kept = true;
        }

        /// <summary>
        /// Only a GameObject can be copied here, and a component argument throws an
        /// InvalidCastException; Unity's Instantiate also copies a component, returning the copy on
        /// a cloned object.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Engine.Instantiate((GameObject)original);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.Components.OfType<T>()).ToArray();
        }
    }
#pragma warning restore 660, 661

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool Kept;

        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            Components.Add(transform);
            Engine.Objects.Add(this);

            foreach (Type type in components)
            {
                if (type != typeof(RectTransform))
                    AddComponent(type);
            }
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // A name, or a path such as "Canvas/Title"; active objects only
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Engine.Objects.Find(go => go.activeInHierarchy && EndsWithPath(go.transform, path));
        }

        private static bool EndsWithPath(Transform transform, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--, transform = transform.parent)
            {
                if (transform == null || transform.gameObject.name != path[i])
                    return false;
            }
            return true;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!Components.Any(required.Type.IsInstanceOfType))
                    AddComponent(required.Type);
            }

            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            Components.Add(component);
            Engine.Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return Components.OfType<T>().ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        // The name of its game object
        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool Awoken, Started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Scheduled.Add(new Scheduled { Owner = this, Method = methodName, Due = Time.time + time, Call = () => Engine.Send(this, methodName) });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Scheduled.ForEach(s => s.Stopped |= s.Owner == this && s.Routine == null && s.Method == methodName);
        }

        /// <summary>
        /// Returns nothing here, where Unity's StartCoroutine returns a Coroutine that can be
        /// yielded or passed to StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Schedule(routine, null);
        }

        public void StartCoroutine(string methodName)
        {
            Schedule((IEnumerator)Engine.Send(this, methodName), methodName);
        }

        // A coroutine started by name can be stopped by that name
        public void StopCoroutine(string methodName)
        {
            Engine.Scheduled.ForEach(s => s.Stopped |= s.Owner == this && s.Routine != null && s.Method == methodName);
        }

        private void Schedule(IEnumerator routine, string methodName)
        {
            var scheduled = new Scheduled { Owner = this, Method = methodName, Routine = routine };
            Engine.Scheduled.Add(scheduled);
            scheduled.Advance();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.Scheduled.ForEach(s => s.Stopped |= s.Routine == routine);
        }

        public void StopAllCoroutines()
        {
            Engine.Scheduled.ForEach(s => s.Stopped |= s.Owner == this && s.Routine != null);
        }
    }

    // An Invoke or a coroutine, due at a time on the scaled clock
    internal sealed class Scheduled
    {
        public MonoBehaviour Owner;
        public string Method;
        public float Due;
        public Action Call;
        public IEnumerator Routine;
        public bool Stopped;

        // An exception ends the coroutine
        public void Advance()
        {
            try
            {
                // Only WaitForSeconds delays the next step; any other yielded value, such as
                // another coroutine, counts as no wait, while Unity waits for a yielded coroutine
                // to finish.
                if (Routine.MoveNext())
                    Due = Time.time + ((Routine.Current as WaitForSeconds)?.Seconds ?? 0f);
                else
                    Stopped = true;
            }
            catch (Exception e)
            {
                Stopped = true;
                Engine.LogException(e);
            }
        }
    }
}
