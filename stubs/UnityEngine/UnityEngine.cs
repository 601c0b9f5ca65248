// A stand-in for the Unity engine: no rendering, no physics simulation, only what the scripts in src/ call,
// and a plain player loop (PlayerLoop) through which the host builds the scene, runs frames and delivers contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 right => new(1, 0, 0);
    public static Vector3 forward => new(0, 0, 1);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new(0, 0, 0, 1);
    // Unity's order: z first, then x, then y.
    public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
    static Quaternion Axis(float ax, float ay, float az, float degrees)
    {
        var sin = MathF.Sin(degrees * MathF.PI / 360);
        return new(ax * sin, ay * sin, az * sin, MathF.Cos(degrees * MathF.PI / 360));
    }
    public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00}, {w:0.00})";
}

public class Object
{
    public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = original.Copy(null);
        copy.name += "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    /// <summary>
    /// With no delay the object leaves the scene at once, unlike Unity, which destroys it after the
    /// current Update loop; delayed removals happen after LateUpdate.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0)
    {
        if (t > 0) PlayerLoop.timed.Add((obj, Time.time + t)); else PlayerLoop.Remove(obj);
    }
}

public class GameObject : Object
{
    public string name;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        PlayerLoop.live.Add(this);
    }

    public static GameObject Find(string name) => PlayerLoop.live.FirstOrDefault(o => o.name == name);
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T GetComponentInParent<T>()
    {
        for (var t = transform; t != null; t = t.parent)
            if (t.GetComponent<T>() is T found) return found;
        return default;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    internal GameObject Copy(Transform parent)
    {
        var copy = new GameObject(name);
        copy.transform.parent = parent;
        copy.transform.localPosition = transform.localPosition;
        copy.transform.localRotation = transform.localRotation;
        foreach (var c in components.Skip(1)) copy.components.Add(c.CopyTo(copy));
        foreach (var child in transform.children) child.gameObject.Copy(copy.transform);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Fields are copied shallowly, so references to parts of the original still point there,
    /// unlike Unity's Instantiate, which redirects references inside the cloned hierarchy to the
    /// copies.
    /// </summary>
    internal Component CopyTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        if (copy is MonoBehaviour behaviour) behaviour.started = false;
        return copy;
    }
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    internal List<Transform> children = new();
    Transform p;

    public Transform parent
    {
        get => p;
        set
        {
            var at = position;
            var turned = rotation;
            p?.children.Remove(this);
            p = value;
            p?.children.Add(this);
            position = at;
            rotation = turned;
        }
    }

    public Vector3 position
    {
        get => p == null ? localPosition : p.position + p.rotation * localPosition;
        set => localPosition = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position);
    }

    public Quaternion rotation
    {
        get => p == null ? localRotation : p.rotation * localRotation;
        set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;
    public Transform GetChild(int index) => children[index];
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    public void Translate(Vector3 translation) => position += TransformDirection(translation);
    public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    public void Rotate(float x, float y, float z) => localRotation *= Quaternion.Euler(x, y, z);

    public void LookAt(Transform target)
    {
        var d = target.position - position;
        rotation = Quaternion.Euler(MathF.Asin(-d.y / d.magnitude) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(routine);
}

/// <summary>
/// Nothing here moves a body by its velocity or adds gravity, and AddForce changes velocity at
/// once, unlike Unity, whose physics step does all three.
/// </summary>
public class Rigidbody : Component
{
    public bool isKinematic;
    public float mass = 1;
    public Vector3 velocity;

    // One physics step of 0.02 s.
    public void AddForce(Vector3 force)
    {
        if (!isKinematic) velocity += force * (Time.deltaTime / mass);
    }
}

public class Collider : Component { }
public class Camera : Behaviour
{
    /// <summary>
    /// Gives the first live Camera whatever its tag, unlike Unity, which returns the enabled camera
    /// tagged MainCamera.
    /// </summary>
    public static Camera main => PlayerLoop.live.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
}

public class Collision
{
    public GameObject gameObject;
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static bool visible = true;
    public static CursorLockMode lockState;
}

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> buttons = new();
    /// <summary>
    /// An axis not given this frame reads 0, unsmoothed, unlike Unity, which throws for an axis
    /// missing from its input settings and smooths key axes.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
}

public static class Time
{
    public static float deltaTime => 0.02f;
    public static float time;
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static bool hasQuit;

    public static void Quit()
    {
        Console.WriteLine("Quit");
        hasQuit = true;
    }
}

public static class PlayerLoop
{
    internal static List<GameObject> live = new();
    internal static List<(GameObject target, float at)> timed = new();
    static List<(IEnumerator routine, float at)> coroutines = new();
    public static IEnumerable<GameObject> objects => live;

    public static void Reset()
    {
        live.Clear();
        timed.Clear();
        coroutines.Clear();
        Input.axes.Clear();
        Input.buttons.Clear();
        Time.time = 0;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        Application.hasQuit = false;
    }

    public static void Frame()
    {
        Each("Start");
        Each("Update");
        // A coroutine started in Start or Update that yields null resumes again in this same pass,
        // unlike Unity, which waits for the next frame.
        foreach (var c in coroutines.Where(c => Due(c.at)).ToList())
        {
            coroutines.Remove(c);
            Resume(c.routine);
        }
        Each("LateUpdate");
        foreach (var d in timed.Where(d => Due(d.at)).ToList())
        {
            timed.Remove(d);
            Remove(d.target);
        }
        Time.time += Time.deltaTime;
        Input.axes.Clear();
        Input.buttons.Clear();
    }

    public static void Collide(GameObject a, GameObject b) =>
        Touch(a, b, "OnCollisionEnter", new Collision { gameObject = b }, new Collision { gameObject = a });

    public static void Trigger(GameObject a, GameObject b) =>
        Touch(a, b, "OnTriggerEnter", b?.GetComponent<Collider>(), a?.GetComponent<Collider>());

    /// <summary>
    /// Contacts come only from the host and need just a Collider on each object, unlike Unity,
    /// which finds them in its physics step and needs a Rigidbody on one side.
    /// </summary>
    static void Touch(GameObject a, GameObject b, string message, object toA, object toB)
    {
        if (a?.GetComponent<Collider>() == null || b?.GetComponent<Collider>() == null) return;
        Send(a, message, toA);
        Send(b, message, toB);
    }

    static void Send(GameObject o, string message, object arg)
    {
        foreach (var s in o.components.OfType<MonoBehaviour>().ToList()) Call(s, message, arg);
    }

    // Timers are due within a thousandth of a second, so sums of 0.02 s frames meet them.
    static bool Due(float at) => at <= Time.time + 0.001f;

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    internal static void Remove(GameObject o)
    {
        live.Remove(o);
        o.transform.parent?.children.Remove(o.transform);
        foreach (var child in o.transform.children.ToList()) Remove(child.gameObject);
    }

    static void Each(string message)
    {
        foreach (var s in live.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            if (live.Contains(s.gameObject) && s.enabled && s.started == (message != "Start"))
            {
                s.started = true;
                Call(s, message);
            }
    }

    // Like the engine, an exception in a script is logged and the frame goes on.
    static void Call(MonoBehaviour script, string message, params object[] args)
    {
        try { script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args); }
        catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
    }
}
