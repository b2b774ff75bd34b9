// Stands in for the Unity engine: its player loop, which keeps the scene and plays its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine {
    /// <summary>
    /// The host's side of the engine: starts the game and plays frames by Unity's rules.
    /// </summary>
    public static class PlayerLoop {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        sealed class Routine {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal float resume;
        }

        /// <summary>
        /// Starts playing afresh: removes every object, kept ones too, and loads the scene at the next
        /// frame.
        /// </summary>
        public static void Start(string scene) {
            objects.ToList().ForEach(o => o.Remove());
            routines.Clear();
            destroying.Clear();
            Application.isPlaying = true;
            SceneManager.LoadScene(scene);
        }

        /// <summary>
        /// Plays one frame with the keys pressed; the pointer enters the pointed object, and a press
        /// of Mouse0 clicks its Button if that is active and enabled.
        /// </summary>
        public static void Frame(float deltaTime, GameObject pointed = null, params KeyCode[] keys) {
            if (SceneManager.loading != null) {
                SceneManager.Load();
            }
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.keys = new HashSet<KeyCode>(keys);
            Routine[] waiting = routines.ToArray();
            if (pointed != null) {
                foreach (IPointerEnterHandler handler in pointed.components.OfType<IPointerEnterHandler>().ToArray()) {
                    Run(() => handler.OnPointerEnter(new PointerEventData()));
                }
                Button button = pointed.GetComponent<Button>();
                if (Input.GetKeyDown(KeyCode.Mouse0) && button != null && button.isActiveAndEnabled) {
                    Run(button.onClick.Invoke);
                }
            }
            MonoBehaviour[] scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour script in scripts.Where(s => s.isActiveAndEnabled && !s.started)) {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.isActiveAndEnabled)) {
                Call(script, "Update");
            }
            foreach (Routine routine in waiting) {
                if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy) {
                    routines.Remove(routine);
                } else if (Time.time >= routine.resume) {
                    Resume(routine);
                }
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.isActiveAndEnabled)) {
                Call(script, "OnGUI");
            }
            foreach (Object obj in destroying.ToArray()) {
                if (obj is GameObject gameObject) {
                    gameObject.Remove();
                } else if (obj is Component component) {
                    component.gameObject.components.Remove(component);
                    component.destroyed = true;
                }
            }
            destroying.Clear();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine) {
            bool more = false;
            Run(() => more = routine.steps.MoveNext());
            if (more) {
                routine.resume = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            } else {
                routines.Remove(routine);
            }
        }

        /// <summary>
        /// Calls the component's message method of that name, if it has one.
        /// </summary>
        internal static void Call(Component component, string message) {
            (Type, string) key = (component.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method)) {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            }
            if (method != null) {
                Run(() => method.Invoke(component, null));
            }
        }

        /// <summary>
        /// Runs a script's code; an exception is printed and the frame goes on.
        /// </summary>
        static void Run(Action action) {
            try {
                action();
            } catch (Exception e) {
                Console.Error.WriteLine(e is TargetInvocationException { InnerException: Exception inner } ? inner : e);
            }
        }
    }

    /// <summary>
    /// The frame's clock.
    /// </summary>
    public static class Time {
        /// <summary>
        /// Seconds since the last frame.
        /// </summary>
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Seconds since the program started playing.
        /// </summary>
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The keys pressed in this frame; a key given for a frame is both held and pressed down in it.
    /// </summary>
    public static class Input {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// Whether any key or mouse button is held.
        /// </summary>
        public static bool anyKey => keys.Count > 0;
        /// <summary>
        /// Whether any key or mouse button went down in this frame.
        /// </summary>
        public static bool anyKeyDown => keys.Count > 0;

        /// <summary>
        /// Whether the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) {
            return keys.Contains(key);
        }

        /// <summary>
        /// Whether the key went down in this frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) {
            return keys.Contains(key);
        }
    }

    /// <summary>
    /// Keys, mouse buttons and controller buttons.
    /// </summary>
    public enum KeyCode { None, Return, Escape, Space, Mouse0, Joystick1Button7 }

    /// <summary>
    /// Suspends a coroutine for the given seconds.
    /// </summary>
    public class WaitForSeconds {
        internal readonly float seconds;

        /// <summary>
        /// Waits for that many seconds.
        /// </summary>
        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.SceneManagement {
    /// <summary>
    /// Loads scenes, which the host registers by name.
    /// </summary>
    public static class SceneManager {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string loading;

        /// <summary>
        /// Registers the code that builds the named scene.
        /// </summary>
        public static void Register(string sceneName, Action build) {
            scenes[sceneName] = build;
        }

        /// <summary>
        /// At the next frame, removes every object not kept by DontDestroyOnLoad and builds the scene.
        /// </summary>
        public static void LoadScene(string sceneName) {
            loading = sceneName;
        }

        internal static void Load() {
            PlayerLoop.objects.Where(o => !o.kept && o.transform.parent == null).ToList().ForEach(o => o.Remove());
            string scene = loading;
            loading = null;
            scenes[scene]();
        }
    }
}
