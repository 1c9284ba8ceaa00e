// Stands in for Unity: what the scripts call, and a frame that the start runs. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public static void Destroy(Object o) => Engine.dying.Add(o);

    /// <summary>
    /// Unity names a clone "name(Clone)" and applies rotation and parent. This stub keeps the name,
    /// ignores both, and copies components shallowly.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3? position = null, Quaternion rotation = default, Transform parent = null)
    {
        var copy = new GameObject(original.name) { layer = original.layer, components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList() };
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.position = position ?? copy.transform.position;
        return copy;
    }

    public static T FindObjectOfType<T>() => Engine.components.OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string name;
    public int layer;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];

    public T AddComponent<T>() where T : Component, new()
    {
        // Unity calls Awake here, but this stub never calls Awake.
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position, localScale = new(1, 1);
}

public class SpriteRenderer : Component { }
public class Collider2D : Component { }
public class Rigidbody2D : Component { }

public class ParticleSystem : Component
{
    /// <summary>
    /// This is empty in the stub, so nothing is emitted, whereas Unity's Play starts the particle
    /// system.
    /// </summary>
    public void Play() { }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
}

public class Collision2D { public GameObject gameObject; }

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public struct Vector3(float x, float y, float z = 0)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion { public static Quaternion identity; }

public static class Mathf
{
    public static float Sin(float f) => MathF.Sin(f);
    public static int Max(int a, int b) => Math.Max(a, b);
}

public static class Random
{
    static System.Random random = new();
    // Both ends can come up.
    public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    /// <summary>
    /// Unity's deltaTime varies from frame to frame, but here it is fixed at 1/60 s.
    /// </summary>
    public static float time, deltaTime = 1 / 60f;
}

public enum KeyCode { Space, LeftArrow, RightArrow, UpArrow, DownArrow }

public static class Input
{
    public static HashSet<KeyCode> held = new();
    public static bool GetKey(KeyCode key) => held.Contains(key);
    /// <summary>
    /// Unity reads named axes from its input settings, and throws on an unknown name. This stub
    /// reads only the arrow keys and treats any name other than "Horizontal" as vertical.
    /// </summary>
    public static float GetAxisRaw(string axis) => axis == "Horizontal" ? Key(KeyCode.RightArrow) - Key(KeyCode.LeftArrow) : Key(KeyCode.UpArrow) - Key(KeyCode.DownArrow);
    static int Key(KeyCode key) => GetKey(key) ? 1 : 0;
}

public static class Application
{
    public static bool hasQuit;
    /// <summary>
    /// Unity closes the player here, but this stub only sets the flag that the host loop checks.
    /// </summary>
    public static void Quit() => hasQuit = true;
}

public static class Engine
{
    public static string scene;
    public static List<GameObject> objects = new();
    internal static IEnumerable<Component> components => objects.SelectMany(o => o.components);
    internal static HashSet<Object> dying = new();
    static HashSet<MonoBehaviour> started = new();
    static List<(MonoBehaviour owner, IEnumerator body, float at)> routines = new();
    static HashSet<(GameObject, GameObject)> touching = new();

    public static void Frame()
    {
        var behaviours = components.OfType<MonoBehaviour>().ToList();
        behaviours.Where(started.Add).ToList().ForEach(b => Call(b, "Start"));
        behaviours.ForEach(b => Call(b, "Update"));
        routines.Where(r => r.at <= Time.time).ToList().ForEach(r => Step(r.owner, r.body));

        var bodies = components.OfType<Collider2D>().Select(c => c.gameObject).ToList();
        var now = (from a in bodies from b in bodies where a != b && Touch(a.transform, b.transform) select (a, b)).ToHashSet();
        foreach (var (a, b) in now.Except(touching))
            a.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, "OnCollisionEnter2D", new Collision2D { gameObject = b }));
        touching = now;

        objects.RemoveAll(dying.Contains);
        objects.ForEach(o => o.components.RemoveAll(dying.Contains));
        dying.Clear();
        Time.time += Time.deltaTime;
        if (SceneManager.next != null)
        {
            scene = SceneManager.next;
            SceneManager.next = null;
            objects.Clear();
            SceneManager.scenes[scene]();
        }
        routines.RemoveAll(r => !components.Contains(r.owner));
    }

    internal static void Step(MonoBehaviour owner, IEnumerator body)
    {
        routines.RemoveAll(r => r.body == body);
        if (body.MoveNext())
            routines.Add((owner, body, Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // Circles of diameter scale.x.
    static bool Touch(Transform a, Transform b) => float.Hypot(a.position.x - b.position.x, a.position.y - b.position.y) < (a.localScale.x + b.localScale.x) / 2;

    static void Call(MonoBehaviour b, string name, params object[] args) => b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
}
