// Stands in for the Unity engine, which can't run here: a plain scene of GameObjects, a frame step,
// sphere colliders over a ground plane at y = 0. Only what the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        // The build settings' scenes: name to the code that makes that scene's objects.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void Frame()
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (!o.active || !(c is MonoBehaviour b) || !b.enabled) continue;
                    if (!b.started)
                    {
                        b.started = true;
                        b.Call("Start");
                    }
                    b.Call("Update");
                }
            }
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);

        public void Normalize()
        {
            float length = MathF.Sqrt(x * x + y * y + z * z);
            this = length > 1e-5f ? this * (1 / length) : zero;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
    }

    public enum Space { World }

    public static class Mathf
    {
        public static float Sqrt(float f) => MathF.Sqrt(f);
    }

    public static class Time
    {
        /// <summary>
        /// Unity reports the real length of the last frame. This stub fixes every frame at one
        /// sixtieth of a second, so 60 frames always make one second.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        // There is no renderer: nothing is drawn.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class LayerMask
    {
        // Unity's built-in layers, then the game's own user layers.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "player1", "player2" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public class SerializeFieldAttribute : Attribute { }

    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class GameObject
    {
        public string name;
        public int layer;
        public readonly Transform transform = new Transform();
        internal bool active = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        // A prefab is made outside the loaded scene (inScene false).
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            if (inScene) Engine.objects.Add(this);
        }

        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => Engine.objects.Find(o => o.active && o.name == name);

        public T GetComponent<T>() => components.Find(c => c is T) is T found ? found : default;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Exists(required.type.IsInstanceOfType)) AddComponent(required.type);
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Transform
    {
        public Vector3 position;
        Vector3 facing = new Vector3(0, 0, 1);

        public Vector3 forward
        {
            get => facing;
            set { value.Normalize(); facing = value; }
        }

        public void Translate(Vector3 translation, Space relativeTo) => position = position + translation;
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Unlike Unity, which names the clone with a (Clone) suffix and applies the rotation, this
        /// copy keeps the original's name, so Find by that name reaches it, and the rotation
        /// argument is ignored.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name) { layer = original.layer, active = original.active };
            copy.transform.position = position;
            foreach (Component c in original.components)
            {
                Component component = (Component)c.MemberwiseClone();
                component.gameObject = copy;
                copy.components.Add(component);
            }
            return copy;
        }

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        // The scripts' Start and Update are private: found by name, as the engine does.
        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded;

        /// <summary>
        /// Unlike Unity's CharacterController, which stops against the scene's colliders, this Move
        /// passes through every collider and stops only at the ground plane, where it sets
        /// isGrounded.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Vector3 position = transform.position + motion;
            isGrounded = position.y <= 0;
            if (isGrounded) position.y = 0;
            transform.position = position;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        // The nearest collider on an active object that the ray enters within maxDistance; one that
        // holds the origin (the caster's own) is passed by.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            direction.Normalize();
            foreach (GameObject o in Engine.objects.FindAll(o => o.active))
            {
                foreach (Component c in o.components)
                {
                    if (!(c is Collider collider)) continue;
                    Vector3 toCentre = o.transform.position - origin;
                    float along = Dot(toCentre, direction);
                    float squaredRadius = collider.radius * collider.radius;
                    float squaredMiss = Dot(toCentre, toCentre) - along * along;
                    if (Dot(toCentre, toCentre) <= squaredRadius || squaredMiss > squaredRadius) continue;
                    float enter = along - MathF.Sqrt(squaredRadius - squaredMiss);
                    if (enter >= 0 && enter <= maxDistance)
                    {
                        maxDistance = enter;
                        hitInfo.collider = collider;
                    }
                }
            }
            return hitInfo.collider != null;
        }

        static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    }
}
