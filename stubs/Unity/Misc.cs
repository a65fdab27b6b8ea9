// Stand-in for Unity (UnityEngine): input set by the host, plain animator, character controller, rigidbody,
// colliders, audio, materials and the attributes the scripts carry. No physics solver or rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), lastDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Host API: the key is down on the next frame and up on the frame after.
        public static void Press(KeyCode key) => pending.Add(key);
        // Host API: GetAxis and GetAxisRaw return the value until it is changed.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>
        /// A key reads as held only on the single frame after Press, so GetKey matches GetKeyDown
        /// here; Unity keeps GetKey true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Only "Jump", read from Space, can give true here; Unity reads buttons from the Input
        /// Manager settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        /// <summary>
        /// The raw and smoothed axes give the same value here, while Unity's GetAxis eases towards
        /// the input and GetAxisRaw does not.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        internal static void BeginFrame() { up = lastDown; down = pending; pending = new HashSet<KeyCode>(); }
        internal static void EndFrame() { lastDown = down; down = new HashSet<KeyCode>(); up = new HashSet<KeyCode>(); }
        internal static void Clear() { pending.Clear(); down.Clear(); up.Clear(); lastDown.Clear(); axes.Clear(); }
    }

    // Records its parameters; a trigger reads back as true with GetBool.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => bools[name] = true;
        public void ResetTrigger(string name) => bools[name] = false;
    }

    public class Collider : Component { }
    public class BoxCollider : Collider { }

    public enum CollisionFlags { None = 0, Below = 4 }

    // Moves the transform; the ground is the square |x| <= 100, |z| <= 100 at y = 0.
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = Mathf.Abs(p.x) <= 100f && Mathf.Abs(p.z) <= 100f && p.y <= 0f;
            if (isGrounded) p.y = 0f;
            transform.position = p;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    // Forces change the velocity, which moves the transform each frame; no gravity or collisions.
    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;
        public bool freezeRotation { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            angularVelocity += Change(transform.rotation * torque, mode);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }
        Vector3 Change(Vector3 f, ForceMode mode) => mode switch
        {
            ForceMode.Force => f / mass * Time.deltaTime,
            ForceMode.Acceleration => f * Time.deltaTime,
            ForceMode.Impulse => f / mass,
            _ => f
        };
        internal void Integrate() { if (velocity != Vector3.zero) transform.position += velocity * Time.deltaTime; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No clip plays, so isPlaying stays true once set; in Unity it turns false when playback
        /// stops.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
                return id;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Material(Shader shader) { }
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        Material mat;
        public Material material { get => mat ??= new Material(null); set => mat = value; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class Sprite : Object { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public abstract class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    // AddComponent adds the required components first.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(params Type[] requiredComponents) { types = requiredComponents; }
    }
}

namespace UnityEngine.AI
{
    internal static class Placeholder { }
}

namespace Unity
{
    internal static class Placeholder { }
}
