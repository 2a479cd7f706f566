// Stand-in for the Unity engine: the frame loop, time, input and quitting. Engine is the host's side,
// which Unity keeps to itself: the host builds each scene, sets input and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The objects of the active scene, children included; prefabs are not among them.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// Called with the scene's build index once a scene load has cleared the old scene.
        /// </summary>
        public static Action<int> sceneLoaded;

        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static int activeScene;
        internal static int pendingScene = -1;
        internal static int frame;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Takes the object and its children out of the scene, as a prefab.
        /// </summary>
        public static GameObject KeepOut(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                KeepOut(child.gameObject);
            }
            return gameObject;
        }

        /// <summary>
        /// Clears the scene, input and time, as when the game is started anew.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            contacts.Clear();
            Input.axes.Clear();
            Input.pressed.Clear();
            Time.timeScale = 1;
            pendingScene = -1;
            Application.hasQuit = false;
        }

        /// <summary>
        /// Runs one frame of 0.02 s of game time; true when it ended by loading a scene.
        /// </summary>
        public static bool Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            for (List<MonoBehaviour> waiting; (waiting = Scripts(false)).Count > 0;)
            {
                foreach (MonoBehaviour script in waiting)
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            }
            if (Time.timeScale > 0)
            {
                Scripts(true).ForEach(script => Call(script, "FixedUpdate", null));
                Contacts();
            }
            Scripts(true).ForEach(script => Call(script, "Update", null));
            foreach (MonoBehaviour script in Scripts(true))
            {
                foreach (var entry in script.routines.ToArray())
                {
                    if (entry.frame < frame && Time.time + 1e-6 >= entry.resumeAt)
                    {
                        script.routines.Remove(entry);
                        Guard(() => script.StartCoroutine(entry.routine));
                    }
                }
            }
            Input.pressed.Clear();
            destroyed.ForEach(gameObject => KeepOut(gameObject));
            destroyed.Clear();
            if (pendingScene < 0)
            {
                return false;
            }
            objects.Clear();
            contacts.Clear();
            activeScene = pendingScene;
            pendingScene = -1;
            sceneLoaded?.Invoke(activeScene);
            return true;
        }

        static List<MonoBehaviour> Scripts(bool started)
        {
            return objects.Where(gameObject => gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.GetComponents<MonoBehaviour>())
                .Where(script => script.started == started).ToList();
        }

        /// <summary>
        /// Trigger contacts between the boxes of active colliders: enter, stay, then exit.
        /// </summary>
        static void Contacts()
        {
            List<Collider2D> colliders = objects.Where(gameObject => gameObject.activeInHierarchy)
                .SelectMany(gameObject => gameObject.GetComponents<Collider2D>()).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        touching.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var pair in touching)
            {
                Touch(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach (var pair in contacts.Where(pair => !touching.Contains(pair)))
            {
                Touch(pair, "OnTriggerExit2D");
            }
            contacts = touching;
        }

        static void Touch((Collider2D first, Collider2D second) pair, string message)
        {
            foreach (var (self, other) in new[] { pair, (pair.second, pair.first) })
            {
                if (objects.Contains(self.gameObject) && self.gameObject.activeInHierarchy)
                {
                    self.gameObject.SendMessage(message, other);
                }
            }
        }

        internal static void Call(MonoBehaviour script, string method, object value)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                Guard(() => info.Invoke(script, info.GetParameters().Length == 0 ? null : new[] { value }));
            }
        }

        /// <summary>
        /// A script's exception is reported and the frame goes on, as in the engine.
        /// </summary>
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception is TargetInvocationException ? exception.InnerException : exception);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime => 0.02f * timeScale;

        internal static double time;
    }

    /// <summary>
    /// An axis holds what the host set until it is changed; a button press lasts one frame.
    /// </summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        public static float GetAxis(string axisName) => axisName != null && axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void PressButton(string buttonName) => pressed.Add(buttonName);
    }

    public static class Application
    {
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }
}
