// Stand-in for the engine's frame loop, coroutines, time and input (UnityEngine), not the engine.
// The host (the example, or a test) builds the scene, sets Input and calls Engine.Frame once a frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static int frame;

        // Empties the scene, for a new one.
        public static void Reset()
        {
            scene.Clear();
            coroutines.Clear();
            pending.Clear();
            frame = 0;
            Time.timeScale = 1f;
            Input.Clear();
        }

        // Takes an object out of the scene: the host keeps it only to instantiate.
        public static void Prefab(GameObject obj) => scene.RemoveAll(o => obj.Hierarchy().Contains(o));

        internal static void StopCoroutines(Component owner) => coroutines.RemoveAll(c => ReferenceEquals(c.owner, owner));

        internal static IEnumerable<T> Find<T>(bool includeInactive) where T : Object =>
            scene.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components.Cast<Object>().Prepend(o)).OfType<T>();

        public static void Frame(float seconds)
        {
            frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            List<MonoBehaviour> behaviours = Find<MonoBehaviour>(false).ToList();
            // OnEnable reaches a behaviour here only at the start of its first frame, and Awake,
            // FixedUpdate and LateUpdate are never sent. Unity sends Awake and OnEnable as soon as
            // a component is added to an active object.
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.Running && !b.enableSent))
            {
                behaviour.enableSent = true;
                behaviour.Call("OnEnable");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.Running && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.Running && b.started))
            {
                behaviour.Call("Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList().Where(c => c.frame < frame && coroutines.Contains(c)))
            {
                coroutine.Step();
            }
            foreach (Object obj in pending.ToList())
            {
                if (obj is GameObject gameObject)
                {
                    gameObject.DestroyNow();
                }
                obj.destroyed = true;
            }
            pending.Clear();
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal int frame;
        private readonly IEnumerator routine;
        private double waited;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            object wait = routine.Current;
            bool done = wait switch
            {
                WaitForSeconds w => (waited += Time.deltaTime) >= w.seconds - 1e-5,
                WaitForSecondsRealtime w => (waited += Time.unscaledDeltaTime) >= w.seconds - 1e-5,
                IEnumerator e => !e.MoveNext(),
                _ => true,
            };
            if (done)
            {
                Resume();
            }
        }

        // Runs the routine up to its next yield.
        internal void Resume()
        {
            waited = 0;
            frame = Engine.frame;
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    // The host sets the keys and the left button for each frame.
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<string> keysHeld = new HashSet<string>();
        public static bool mouseDown;
        public static bool mouseHeld;

        public static void Clear()
        {
            keysDown.Clear();
            keysHeld.Clear();
            mouseDown = mouseHeld = false;
        }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKey(string name) => keysHeld.Contains(name);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        /// <summary>
        /// Only "Fire1" exists here, and it reads the left button. Unity takes button names from
        /// its input settings and throws for an unknown name.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && mouseHeld;
    }

    /// <summary>
    /// Only these eight keys exist, in alphabetical order, so their numeric values differ from
    /// Unity's KeyCode.
    /// </summary>
    public enum KeyCode
    {
        Alpha1,
        Alpha2,
        E,
        Escape,
        F,
        P,
        Q,
        R,
    }
}
