// Not a Unity API: the host's side of the Unity stand-in. It holds the scene and the running
// coroutines and runs frames as Unity does; tests reset it between scenes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();

        private static readonly List<(IEnumerator routine, float until)> routines = new List<(IEnumerator, float)>();

        /// <summary>
        /// One frame of the given step: time advances by step x timeScale, Start runs once for each
        /// behaviour before its first Update, then Update, then the coroutines whose wait is over;
        /// those that yielded in this frame wait for the next one at least.
        /// </summary>
        public static void Frame(float step)
        {
            var waiting = routines.ToList();
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var behaviour in Running().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Running())
            {
                Call(behaviour, "Update");
            }
            foreach (var entry in waiting.Where(r => Time.time >= r.until))
            {
                routines.Remove(entry);
                Run(entry.routine);
            }
        }

        /// <summary>
        /// Drops the scene and its coroutines, as loading another scene does.
        /// </summary>
        public static void Unload()
        {
            scene.Clear();
            routines.Clear();
        }

        /// <summary>
        /// Unloads the scene and clears time, prefs and held buttons.
        /// </summary>
        public static void Reset()
        {
            Unload();
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.values.Clear();
            CFInput.held.Clear();
        }

        /// <summary>
        /// Steps the routine to its next yield and keeps it until its wait, in scaled time, is over.
        /// </summary>
        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
            }
        }

        internal static object Call(MonoBehaviour behaviour, string methodName, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(behaviour, args);
        }

        private static List<MonoBehaviour> Running()
        {
            return scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }
    }
}
