// Stand-in for the Unity engine (UnityEngine): time, input, GUI events, application, log, random,
// displays, PlayerPrefs in memory, the device's vibration, renderers, the camera and the script
// attributes. A plain stand-in, not Unity: only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// This is fixed at 1/60 here, unlike Unity, where deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 1f / 60;
        public static float fixedDeltaTime => 1f / 60;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool held, pressed, overUI;
        public static Vector3 mousePosition { get; internal set; } = new Vector3(Camera.Width / 2, Camera.Height / 2, 0);
        /// <summary>
        /// The array is always empty here, unlike Unity on a touch screen.
        /// </summary>
        public static Touch[] touches => new Touch[0];
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static Touch GetTouch(int index) => touches[index];
    }

    public struct Touch
    {
        public int fingerId;
    }

    public enum EventType
    {
        MouseDown,
        MouseDrag,
        Repaint
    }

    public class Event
    {
        public static Event current;
        public EventType type;
        public Vector2 delta;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded with 1, so every run gives the same sequence; Unity seeds its
        /// generator anew at each start.
        /// </summary>
        static readonly System.Random _random = new System.Random(1);
        public static float value => (float)_random.NextDouble();
    }

    public class Display
    {
        public bool active = true;
        public static Display[] displays = { new Display() };
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => _ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => _ints[key] = value;
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Mesh : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public int positionCount;
        public Vector3[] positions = new Vector3[0];
        public void SetPositions(Vector3[] points) => positions = points;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
    }

    public class Camera : Behaviour
    {
        internal const float Width = 1080, Height = 1920;
        public float fieldOfView = 60;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        /// <summary>
        /// The ray starts at the camera's position on a fixed 1080 by 1920 screen, while Unity
        /// starts it on the near clip plane and uses the real screen size.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 point)
        {
            var h = (float)Math.Tan(fieldOfView * Math.PI / 360);
            var local = new Vector3((2 * point.x / Width - 1) * h * Width / Height, (2 * point.y / Height - 1) * h, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName) => menuItem = itemName;
    }
}
