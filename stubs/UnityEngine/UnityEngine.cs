// A plain stand-in for the Unity engine, not the engine: only the members that the scripts and the
// example call. The host sets Time.deltaTime and the held keys, and sends Start, Update,
// FixedUpdate and LateUpdate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class GameObject
{
    public string name;
    public int layer;
    public readonly Transform transform;
    private readonly List<Component> components = new List<Component>();
    internal static readonly List<Component> scene = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        scene.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Calls the method of that name, private ones too, on each component that has it.
    public void SendMessage(string methodName, object value = null)
    {
        // A component without the method is skipped silently in this stub, where Unity by default
        // logs an error that the message has no receiver.
        foreach (Component component in components.ToArray())
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
}

public class SerializeField : Attribute
{
}

// Only positions follow the parent; rotation and scale are each transform's own.
public class Transform : Component, IEnumerable
{
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion rotation = Quaternion.identity;
    private Transform parent;
    private readonly List<Transform> children = new List<Transform>();

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Vector3 forward => rotation * Vector3.forward;

    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    public void SetParent(Transform newParent)
    {
        Vector3 keep = position;
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
        position = keep;
    }

    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public static class Time
{
    /// <summary>
    /// The host writes deltaTime here; in Unity it is read-only and set by the engine each frame.
    /// </summary>
    public static float deltaTime;
}

public enum KeyCode
{
    Space,
    W,
    A,
    S,
    D
}

public static class Input
{
    private static KeyCode[] held = new KeyCode[0], before = held;

    // The host names the keys held in the frame that starts.
    public static void BeginFrame(params KeyCode[] keys)
    {
        (before, held) = (held, keys);
    }

    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

    /// <summary>
    /// Axes jump straight to -1, 0 or 1 here and any name but Horizontal reads W and S, while Unity
    /// smooths keyboard axes and throws for an axis that is not set up.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : Axis(KeyCode.W, KeyCode.S);

    private static float Axis(KeyCode positive, KeyCode negative) => (held.Contains(positive) ? 1 : 0) - (held.Contains(negative) ? 1 : 0);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory for the run, unlike Unity, which keeps them on disk between
    /// sessions.
    /// </summary>
    private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public static void SetString(string key, string value) => values[key] = value;
    public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        (this.x, this.y, this.z) = (x, y, z);
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 down => new Vector3(0, -1, 0);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 back => new Vector3(0, 0, -1);

    public float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    /// <summary>
    /// Exact comparison here; Unity's Vector3 equality treats vectors within a small distance as
    /// equal.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) => (a.x, a.y, a.z) == (b.x, b.y, b.z);
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals(object other) => other is Vector3 v && this == v;
    public override int GetHashCode() => (x, y, z).GetHashCode();
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);

    private static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

    // A critically damped spring over Time.deltaTime, stopped at the target rather than carried past it.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        float omega = 2 / smoothTime, decay = MathF.Exp(-omega * Time.deltaTime);
        Vector3 change = current - target, kick = (currentVelocity + change * omega) * Time.deltaTime;
        currentVelocity = (currentVelocity - kick * omega) * decay;
        Vector3 output = target + (change + kick) * decay;
        if (Dot(target - current, output - target) > 0)
        {
            (output, currentVelocity) = (target, zero);
        }
        return output;
    }
}

public struct Quaternion
{
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w)
    {
        (this.x, this.y, this.z, this.w) = (x, y, z, w);
    }

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new Vector3(q.x, q.y, q.z), t = Cross(u, v) * 2;
        return v + t * q.w + Cross(u, t);
    }

    private static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    // A turn about the world's up after a tilt about the right axis, so up leans to the world's up.
    public static Quaternion LookRotation(Vector3 forward)
    {
        float yaw = MathF.Atan2(forward.x, forward.z) / 2;
        float pitch = MathF.Atan2(-forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
        float sy = MathF.Sin(yaw), cy = MathF.Cos(yaw), sp = MathF.Sin(pitch), cp = MathF.Cos(pitch);
        return new Quaternion(cy * sp, sy * cp, -sy * sp, cy * cp);
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
    {
        t = Mathf.Clamp(t, 0, 1);
        float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
        float angle = MathF.Acos(MathF.Min(dot * sign, 1)), sin = MathF.Sin(angle);
        float sa = sin > 1e-4f ? MathF.Sin((1 - t) * angle) / sin : 1 - t;
        float sb = (sin > 1e-4f ? MathF.Sin(t * angle) / sin : t) * sign;
        return new Quaternion(a.x * sa + b.x * sb, a.y * sa + b.y * sb, a.z * sa + b.z * sb, a.w * sa + b.w * sb);
    }
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Round(float f) => (float)Math.Round(f);
}

public struct Bounds
{
    public Vector3 min, max;

    public Bounds(Vector3 center, Vector3 size)
    {
        (min, max) = (center - size * 0.5f, center + size * 0.5f);
    }

    public bool Intersects(Bounds other) =>
        min.x <= other.max.x && other.min.x <= max.x && min.y <= other.max.y && other.min.y <= max.y && min.z <= other.max.z && other.min.z <= max.z;
}

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public enum ForceMode
{
    Acceleration,
    Impulse
}

public class Rigidbody : Component
{
    public Vector3 velocity;

    public Vector3 position
    {
        get => transform.position;
        set => transform.position = value;
    }

    /// <summary>
    /// There is no mass here: an impulse adds the force itself, as Unity would only for a mass of
    /// 1.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
}

public class Collider : Component
{
    public bool isTrigger;

    public Bounds bounds => new Bounds(transform.position, transform.localScale);
}

public static class Physics
{
    public static bool CheckSphere(Vector3 position, float radius, int layerMask) => GameObject.scene.OfType<Collider>().Where(collider => (layerMask & (1 << collider.gameObject.layer)) != 0).Any(collider =>
    {
        Bounds box = collider.bounds;
        Vector3 nearest = new Vector3(Math.Clamp(position.x, box.min.x, box.max.x), Math.Clamp(position.y, box.min.y, box.max.y), Math.Clamp(position.z, box.min.z, box.max.z));
        return (nearest - position).magnitude <= radius;
    });

    public static void Simulate(float step)
    {
        // Bodies only move by their velocity: unlike Unity, no gravity is applied and colliders
        // never push bodies apart.
        foreach (Rigidbody body in GameObject.scene.OfType<Rigidbody>())
        {
            body.position += body.velocity * step;
        }
        Collider[] colliders = GameObject.scene.OfType<Collider>().ToArray();
        foreach (Collider trigger in colliders.Where(collider => collider.isTrigger))
        {
            foreach (Collider other in colliders)
            {
                // Any overlap is reported, whereas Unity sends trigger messages only when one of
                // the two has a Rigidbody.
                if (other != trigger && trigger.bounds.Intersects(other.bounds))
                {
                    trigger.gameObject.SendMessage("OnTriggerStay", other);
                }
            }
        }
    }
}
