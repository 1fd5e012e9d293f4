// Stand-in for the Unity engine (UnityEngine): the engine's own loop, which the host program drives.
// The host registers its scenes and prefabs, loads the first scene, feeds keys and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Scheduled> Scheduled = new List<Scheduled>();
        internal static string PendingLevel;

        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static int _building;

        // Set by Application.Quit
        public static bool QuitRequested;

        public static void AddScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        public static void AddResource(string path, Object asset)
        {
            Resources.Assets[path] = asset;
        }

        // Takes an object and its children out of the scene: an asset to load or clone
        public static GameObject Prefab(GameObject prefab)
        {
            Objects.Remove(prefab);
            foreach (Transform child in prefab.transform)
                Prefab(child.gameObject);
            return prefab;
        }

        public static void Press(string button)
        {
            Input.Pressed.Add(button);
        }

        public static void TypeText(string text)
        {
            Input.inputString += text;
        }

        // Every object not kept goes; the scene is built, then woken object by object
        public static void LoadScene(string name)
        {
            PendingLevel = null;
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null && !go.Kept)
                    Destroy(go);
            }

            Time.timeSinceLevelLoad = 0f;
            _building++;
            _scenes[name]();
            _building--;
            Wake();
        }

        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            foreach (Behaviour behaviour in Live())
            {
                if (!behaviour.Started && IsLive(behaviour))
                {
                    behaviour.Started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (Behaviour behaviour in Live())
            {
                if (behaviour.Started && IsLive(behaviour))
                    Send(behaviour, "Update");
            }

            GUI.Labels.Clear();
            // OnGUI runs exactly once a frame here, after every Update; Unity may call it several
            // times a frame, once for each GUI event.
            foreach (Behaviour behaviour in Live())
            {
                if (IsLive(behaviour))
                    Send(behaviour, "OnGUI");
            }

            // Coroutines and delayed calls run after OnGUI here; in Unity they resume after
            // Update, before OnGUI.
            foreach (Scheduled scheduled in Scheduled.ToArray())
            {
                if (scheduled.Owner == null)
                    scheduled.Stopped = true;
                if (scheduled.Stopped || Time.time < scheduled.Due)
                    continue;
                if (scheduled.Routine != null)
                {
                    scheduled.Advance();
                }
                else
                {
                    scheduled.Stopped = true;
                    scheduled.Call();
                }
            }
            Scheduled.RemoveAll(s => s.Stopped);

            if (PendingLevel != null)
                LoadScene(PendingLevel);

            Input.Pressed.Clear();
            Input.inputString = string.Empty;
        }

        // Clears every object, kept ones too, and what was scheduled: a fresh start for a test
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null)
                    Destroy(go);
            }
            Scheduled.Clear();
            PendingLevel = null;
            QuitRequested = false;
            Time.timeScale = 1f;
            Time.time = 0f;
        }

        private static Behaviour[] Live()
        {
            return Objects.SelectMany(go => go.Components.OfType<Behaviour>()).ToArray();
        }

        private static bool IsLive(Behaviour behaviour)
        {
            return !behaviour.Destroyed && behaviour.Awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        // Awake, then OnEnable, of each component not yet woken, in creation order; held while a scene or a copy is built
        internal static void Wake()
        {
            if (_building > 0)
                return;

            foreach (GameObject go in Objects.ToArray())
            {
                foreach (Behaviour behaviour in go.Components.OfType<Behaviour>().ToArray())
                {
                    if (behaviour.Awoken || behaviour.Destroyed)
                        continue;
                    behaviour.Awoken = true;
                    Send(behaviour, "Awake");
                    if (!behaviour.Destroyed && behaviour.enabled)
                        Send(behaviour, "OnEnable");
                }
            }
        }

        // Calls a message or method by name, private ones too, as Unity does
        internal static object Send(Component target, string methodName)
        {
            var key = (target.GetType(), methodName);
            if (!_methods.TryGetValue(key, out MethodInfo method))
            {
                method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                _methods[key] = method;
            }

            try
            {
                return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                LogException(e);
                return null;
            }
        }

        // As in Unity, an exception in a script is logged and the frame goes on
        internal static void LogException(Exception e)
        {
            Console.Error.WriteLine(e);
        }

        internal static GameObject Instantiate(GameObject original)
        {
            _building++;
            GameObject copy = Copy(original, null);
            _building--;
            Wake();
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent)
        {
            Type[] transformType = original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name, transformType);
            copy.layer = original.layer;
            copy.activeSelf = original.activeSelf;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;

            foreach (Component component in original.Components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.Copy();
                clone.gameObject = copy;
                if (clone is Behaviour behaviour)
                    behaviour.Awoken = behaviour.Started = false;
                copy.Components.Add(clone);
            }
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        // Gone at once: OnDisable then OnDestroy of each woken component, children first
        internal static void Destroy(Object obj)
        {
            if (obj == null)
                return;

            // Unity's Object.Destroy waits until the end of the current frame, but here the object
            // and its components are gone before the call returns, so later code in the same frame
            // no longer finds them.
            var go = obj as GameObject;
            if (go == null)
            {
                Remove((Component)obj);
                return;
            }

            foreach (Transform child in go.transform)
                Destroy(child.gameObject);
            go.transform.SetParent(null, false);
            foreach (Component component in go.Components.ToArray())
                Remove(component);
            go.Destroyed = true;
            Objects.Remove(go);
        }

        private static void Remove(Component component)
        {
            if (component is Behaviour behaviour && behaviour.Awoken)
            {
                if (behaviour.enabled)
                    Send(behaviour, "OnDisable");
                Send(behaviour, "OnDestroy");
            }
            component.Destroyed = true;
            component.gameObject.Components.Remove(component);
        }
    }
}
