// Stand-in for the Unity 4 engine (UnityEngine.dll), which can't be had here: its maths, components, input, time,
// PlayerPrefs and resources, with only the members the game's scripts call. The host sets the input, the platform
// and Resources.assets. Physics, sound and drawing are plain values: nothing moves, plays or is drawn by itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            Vector3 n = axis.normalized * (float)Math.Sin(half);
            return new Quaternion(n.x, n.y, n.z, (float)Math.Cos(half));
        }
        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            return Euler(-(float)(Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0);
        }
        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        public Vector3 eulerAngles
        {
            get
            {
                double sx = Math.Max(-1, Math.Min(1, -2 * (y * z - w * x)));
                return new Vector3(Degrees(Math.Asin(sx)),
                    Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                    Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            }
        }
        static float Degrees(double radians)
        {
            double d = radians * 180 / Math.PI % 360;
            return (float)(d < 0 ? d + 360 : d);
        }
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }
        static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sign(float f) { return f >= 0 ? 1 : -1; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float value { get { return (float)random.NextDouble(); } }
        public static int Range(int min, int max) { return min < max ? random.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + value * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime, time;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Space }
    public enum RuntimePlatform { Android, WindowsEditor }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public bool enabled;
    }

    // Set by the host; a press or release of the mouse button and a touch's Began, Moved or Ended last one frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition, acceleration;
        public static bool mouse_down, mouse_held, mouse_up;
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Gyroscope gyro = new Gyroscope();
        public static int touchCount { get { return touches.Length; } }
        /// <summary>
        /// Only button 0 can be pressed here; in Unity, buttons 1 and 2 work too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouse_down; }
        public static bool GetMouseButton(int button) { return button == 0 && mouse_held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouse_up; }
        /// <summary>
        /// An axis the host hasn't set reads 0 here; Unity throws for a name not defined in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string name) { return axes.ContainsKey(name) ? axes[name] : 0; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        internal static void EndFrame()
        {
            mouse_down = mouse_up = false;
            touches = touches.Where(t => t.phase < TouchPhase.Ended)
                .Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToArray();
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string loadedLevelName = "";
        public static string persistentDataPath = ".";
        public static void LoadLevel(string name) { Engine.level_to_load = name; }
        /// <summary>
        /// Writes no file here, while Unity saves a screenshot under the given name.
        /// </summary>
        public static void CaptureScreenshot(string filename) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for the run only; Unity stores PlayerPrefs between runs.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.ContainsKey(key) ? ints[key] : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Resources
    {
        public static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) { return assets.ContainsKey(path) ? assets[path] : null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class QualitySettings { public static float shadowDistance; }
    public static class RenderSettings { public static bool fog; }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: AddComponent adds no required component here, as Unity does.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public bool useGravity = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, dopplerLevel = 1;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        /// <summary>
        /// The delay is ignored here; Unity starts the clip after it.
        /// </summary>
        public void PlayDelayed(float delay) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>
        /// Here the ray starts at the screen point at z 0 and points along +z, whatever the camera;
        /// Unity casts it from the camera through that point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, 0), direction = Vector3.forward };
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Renderer : Behaviour
    {
        Material shared_material;
        public Material material
        {
            get { return shared_material ?? (shared_material = new Material()); }
            set { shared_material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Collider : Behaviour { }

    public struct JointSpring
    {
        public float spring, damper;
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
    }

    public class WheelCollider : Collider
    {
        public float rpm, motorTorque, brakeTorque, suspensionDistance, mass;
        public JointSpring suspensionSpring;
        public WheelFrictionCurve forwardFriction, sidewaysFriction;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The enabled 2D collider of an active object that holds the ray's point, scaled as its object is.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled))
            {
                Vector3 d = (Vector3)origin - c.transform.position;
                Vector3 s = c.transform.localScale;
                BoxCollider2D box = c as BoxCollider2D;
                float r = box ? 0 : ((CircleCollider2D)c).radius * s.x;
                if (box ? Math.Abs(d.x) <= box.size.x * s.x / 2 && Math.Abs(d.y) <= box.size.y * s.y / 2 : d.x * d.x + d.y * d.y <= r * r)
                    return new RaycastHit2D { collider = c };
            }
            return new RaycastHit2D();
        }
    }
}
