// Stand-in of the Unity engine: the frame loop and scene loading, and the few members that exist
// only for the host and the tests, which play the part of Unity's player and its devices.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> kept = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        internal static bool mouse;
        internal static bool lastMouse;
        internal static int frameCount;
        internal static string pendingScene;
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
        private static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        // --- for the host and the tests ---

        public static float FrameTime = 1f / 30;

        /// <summary>
        /// The keys held down in the frames to come.
        /// </summary>
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();

        public static string[] Joysticks = new string[0];

        public static string SceneName { get; private set; }

        public static string PrefsPath
        {
            get { return PlayerPrefs.path; }
            set
            {
                PlayerPrefs.path = value;
                PlayerPrefs.Reload();
            }
        }

        public static string ResourcesPath
        {
            get { return resourcesPath; }
            set
            {
                resourcesPath = value;
                Resources.loaded.Clear();
            }
        }

        /// <summary>
        /// The loaded scene's root objects, then those kept by DontDestroyOnLoad.
        /// </summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return scene.Concat(kept).ToArray(); }
        }

        /// <summary>
        /// Makes a scene for SceneManager.LoadScene, as Unity's editor saves one.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            builders[name] = build;
        }

        /// <summary>
        /// Takes an object out of the scene, to be used as a prefab.
        /// </summary>
        public static void Prefab(GameObject prefab)
        {
            Detach(prefab);
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>
        /// Selects the button and presses it, if it is active and interactable.
        /// </summary>
        public static bool Click(GameObject target)
        {
            Button button = target.GetComponent<Button>();
            if (button == null || !target.activeInHierarchy || !button.IsInteractable())
            {
                return false;
            }
            Run(() =>
            {
                EventSystem.current.SetSelectedGameObject(target);
                button.onClick.Invoke();
            });
            return true;
        }

        /// <summary>
        /// The mouse goes down at the point for the next frame; the handler on top there is pressed.
        /// </summary>
        public static void Tap(Vector2 point)
        {
            Point(point, (IPointerDownHandler handler, PointerEventData data) => handler.OnPointerDown(data));
        }

        public static void Drag(Vector2 point)
        {
            Point(point, (IDragHandler handler, PointerEventData data) => handler.OnDrag(data));
        }

        /// <summary>
        /// Start for behaviours that have not started, Update, the coroutines that are due, then
        /// Destroy and LoadScene.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            // Objects that a Start activates start in the same frame.
            List<MonoBehaviour> behaviours;
            List<MonoBehaviour> starting;
            do
            {
                behaviours = ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                starting = behaviours.Where(b => !b.started).ToList();
                foreach (MonoBehaviour behaviour in starting.Where(Live))
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            while (starting.Count > 0);
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Live(b)))
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!Live(coroutine.owner))
                {
                    coroutine.done = true;
                }
                else if (coroutine.Ready && !Run(coroutine.Step))
                {
                    coroutine.done = true;
                }
            }
            coroutines.RemoveAll(c => c.done);

            foreach (Object target in destroyQueue.ToArray())
            {
                DestroyNow(target);
            }
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                Load(pendingScene);
            }

            lastKeys = new HashSet<KeyCode>(Keys);
            lastMouse = mouse;
            mouse = false;
        }

        // --- the engine's own work ---

        internal static void Detach(GameObject root)
        {
            scene.Remove(root);
            kept.Remove(root);
        }

        /// <summary>
        /// The object and all below it, depth first, in drawing order.
        /// </summary>
        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
            {
                foreach (GameObject descendant in Tree(child.gameObject))
                {
                    yield return descendant;
                }
            }
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return Roots.SelectMany(Tree).Where(g => g.activeInHierarchy);
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.gameObject.activeInHierarchy;
        }

        private static void Point<T>(Vector2 point, Action<T, PointerEventData> send) where T : class
        {
            mouse = true;
            Input.mousePosition = point;
            GameObject top = ActiveObjects().LastOrDefault(g => g.GetComponent<T>() != null &&
                ((RectTransform)g.transform).rect.Contains(g.transform.InverseTransformPoint(point)));
            if (top != null)
            {
                Run(() => send(top.GetComponent<T>(), new PointerEventData(EventSystem.current) { position = point }));
            }
        }

        private static void Call(MonoBehaviour behaviour, string name)
        {
            Tuple<Type, string> key = Tuple.Create(behaviour.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method != null)
            {
                Run(() => method.Invoke(behaviour, null));
            }
        }

        /// <summary>
        /// As in Unity, a script's exception is logged and the frame goes on.
        /// </summary>
        private static bool Run(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
                return false;
            }
        }

        private static void DestroyNow(Object target)
        {
            GameObject go = target as GameObject;
            Component component = target as Component;
            if (go != null)
            {
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                Detach(go);
                foreach (GameObject g in Tree(go))
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (component != null)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        private static void Load(string name)
        {
            pendingScene = null;
            foreach (GameObject root in scene.ToArray())
            {
                DestroyNow(root);
            }
            SceneName = name;
            Action build;
            if (builders.TryGetValue(name, out build))
            {
                Run(build);
            }
            else
            {
                Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded: it is not in the build.");
            }
        }
    }
}
