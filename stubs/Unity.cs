// A plain stand-in for the Unity engine: the members the scripts in src/ call, and the frame loop,
// Engine.Frame, that the host calls 50 times a second.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 right => new(1, 0, 0);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
}

public struct Quaternion { }

public class SerializeField : Attribute { }

public class Transform
{
    public Vector3 position;
    public Quaternion rotation;
    public void Translate(Vector3 v) => position = new(position.x + v.x, position.y + v.y, position.z + v.z);
}

public class Object
{
    /// <summary>
    /// Removes the object at once and accepts only a GameObject. Unity's Destroy waits until the
    /// end of the frame and also removes components.
    /// </summary>
    public static void Destroy(Object obj) => Engine.objects.Remove((GameObject)obj);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag, size = original.size };
        copy.transform = new() { position = position, rotation = rotation };
        copy.components = original.components.Select(c => c.CopyTo(copy)).ToList();
        return copy;
    }
}

public class GameObject : Object
{
    public string name, tag;
    public bool active = true;
    public Vector3 size;
    public Transform transform = new();
    public List<Component> components = new();
    public GameObject gameObject => this;

    public GameObject(string name) { this.name = name; Engine.objects.Add(this); }

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.active && g.name == name);
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => active = value;
    public bool CompareTag(string tag) => this.tag == tag;

    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    internal bool started;

    internal Component CopyTo(GameObject owner) { var copy = (Component)MemberwiseClone(); copy.gameObject = owner; return copy; }
}

public class MonoBehaviour : Component
{
    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.invokes.Add(new() { target = this, method = methodName, left = time, rate = repeatRate });
}

public class Collision2D { public GameObject gameObject; }

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// A fixed 0.02 seconds per frame, scaled; in Unity the frame time varies.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
}

public static class Random
{
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Input { public static Vector3 mousePosition; }

public class Camera
{
    public static Camera main = new();
    /// <summary>
    /// Keeps x and y and sets z to -10, ignoring any camera. Unity's ScreenToWorldPoint applies the
    /// camera's projection.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) => new(position.x, position.y, -10);
}

public static class Application { public static bool quit; public static void Quit() => quit = true; }

class Invoke { public MonoBehaviour target; public string method; public float left, rate; }

public static class Engine
{
    public static List<GameObject> objects = new();
    internal static List<Invoke> invokes = new();
    static HashSet<(GameObject, GameObject)> contacts = new();

    static List<Component> Live() => objects.Where(g => g.active).SelectMany(g => g.components).ToList();

    static void Send(IEnumerable<Component> components, string message, params object[] args)
    {
        foreach (var c in components)
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
    }

    static bool Touch(GameObject a, GameObject b) => a != b
        && Math.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.size.x + b.size.x
        && Math.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.size.y + b.size.y;

    public static void Frame()
    {
        var fresh = Live().Where(c => !c.started).ToList();
        fresh.ForEach(c => c.started = true);
        Send(fresh, "Awake");
        Send(fresh, "Start");
        // FixedUpdate runs exactly once per frame here, while Unity runs it on its own fixed
        // timestep, zero or more times a frame.
        foreach (var message in new[] { "FixedUpdate", "Update", "LateUpdate" }) Send(Live(), message);
        foreach (var i in invokes.ToList())
            if ((i.left -= Time.deltaTime) < 1e-4f) { i.left += i.rate; Send(new[] { i.target }, i.method); }
        var boxes = objects.Where(g => g.active && g.size.x > 0).ToList();
        var touching = new HashSet<(GameObject, GameObject)>();
        foreach (var a in boxes)
            foreach (var b in boxes)
                if (Touch(a, b) && touching.Add((a, b)) && !contacts.Contains((a, b)))
                    Send(a.components, "OnCollisionEnter2D", new Collision2D { gameObject = b });
        contacts = touching;
    }
}
