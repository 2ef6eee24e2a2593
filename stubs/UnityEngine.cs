// Stand-in for the Unity engine, which can't be had here: only the types and members that src/, the
// example and the tests call. There is no renderer, physics, audio or animation playback; Engine.cs
// beside this file runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// First component of the type among the components of active objects.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            return Engine.scene.Where(o => o.activeSelf).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";

        public int layer;

        public readonly Transform transform;

        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// A new object is part of the scene and active.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on each MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, params object[] value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield; Engine.Frame resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(routine);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Call(this, methodName));
        }
    }

    /// <summary>
    /// Position and Euler angles in degrees, in world space; there is no parenting.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;

        public Vector3 eulerAngles;

        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x, position.y + y, position.z + z);
        }

        /// <summary>
        /// Adds the angles to eulerAngles, kept in 0..360; exact for a turn about one axis at a time.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3(Wrap(eulerAngles.x + xAngle), Wrap(eulerAngles.y + yAngle), Wrap(eulerAngles.z + zAngle));
        }

        /// <summary>
        /// Turns forward (+z) towards the point: yaw about y, then pitch about x, no roll.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            float dx = worldPosition.x - position.x, dy = worldPosition.y - position.y, dz = worldPosition.z - position.z;
            eulerAngles = new Vector3(Wrap(-Degrees(MathF.Atan2(dy, MathF.Sqrt(dx * dx + dz * dz)))), Wrap(Degrees(MathF.Atan2(dx, dz))), 0f);
        }

        /// <summary>
        /// Turns the position about the axis through the point by the angle in degrees, and the
        /// facing with it.
        /// </summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            float kx = axis.x / length, ky = axis.y / length, kz = axis.z / length;
            float vx = position.x - point.x, vy = position.y - point.y, vz = position.z - point.z;
            float cos = MathF.Cos(angle * MathF.PI / 180f), sin = MathF.Sin(angle * MathF.PI / 180f);
            float dot = (kx * vx + ky * vy + kz * vz) * (1f - cos);
            position = new Vector3(
                point.x + vx * cos + (ky * vz - kz * vy) * sin + kx * dot,
                point.y + vy * cos + (kz * vx - kx * vz) * sin + ky * dot,
                point.z + vz * cos + (kx * vy - ky * vx) * sin + kz * dot);
            Rotate(kx * angle, ky * angle, kz * angle);
        }

        private static float Wrap(float angle)
        {
            return (angle % 360f + 360f) % 360f;
        }

        private static float Degrees(float radians)
        {
            return radians * 180f / MathF.PI;
        }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public static float Distance(Vector3 a, Vector3 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return $"({x:0.0}, {y:0.0}, {z:0.0})";
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Scaled seconds since the first frame, and the scaled length of the last frame.
        /// </summary>
        public static float time;

        public static float deltaTime;

        public static float timeScale = 1f;
    }

    public enum ScreenOrientation
    {
        LandscapeLeft,
    }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    /// <summary>
    /// Kept in memory for this run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key)
        {
            return values.GetValueOrDefault(key) as string ?? "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static int GetInt(string key)
        {
            return values.GetValueOrDefault(key) is int value ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        /// <summary>
        /// Records the level to load; the host builds scenes itself.
        /// </summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }

        /// <summary>
        /// There is no browser here: the address goes to standard output.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine(url);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// There is no sound device: a clip plays until Stop.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float time;

        public float speed = 1f;

        public AnimationClip clip;
    }

    public enum WrapMode
    {
        Default,
        Loop,
    }

    /// <summary>
    /// Holds the named states and what plays; nothing is animated, so a clip plays until Stop.
    /// </summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip;

        public WrapMode wrapMode;

        public bool isPlaying { get; private set; }

        public AnimationState this[string name] => states[name];

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { clip = clip };
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Scrollbar : Component
    {
        public float size;
    }
}
