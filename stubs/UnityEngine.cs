// Stand-in for Unity's UnityEngine: what the scripts call, and the frame loop. No physics, renderer or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class SerializeField : Attribute { }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public struct Quaternion { }

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public override string ToString() => $"({x}, {y})";
}

public class Object
{
    public string name;
    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() =>
        GameObject.live.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
    /// <summary>
    /// Only a GameObject can be passed here, because a component fails the cast, unlike Unity,
    /// where Destroy also removes a single component.
    /// </summary>
    public static void Destroy(Object obj, float t = 0) => ((GameObject)obj).due = Time.game + t;
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
    /// <summary>
    /// The clone is a bare GameObject with no components, unlike Unity, which copies the original's
    /// components and children.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
        new(original.name + "(Clone)") { transform = { position = position, rotation = rotation } };
}

public class GameObject : Object
{
    internal static List<GameObject> live = new();
    internal List<Component> components = new();
    internal bool keep;
    internal double? due;
    public string tag;
    public bool activeSelf = true;
    public Transform transform = new();

    public GameObject(string name) { this.name = name; live.Add(this); }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    /// <summary>
    /// A message that no component has a method for is silently ignored here, unlike Unity, whose
    /// default SendMessage logs an error when nothing receives it.
    /// </summary>
    public void SendMessage(string methodName, object value) { foreach (var b in components.OfType<MonoBehaviour>()) b.Call(methodName, value); }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }
}

public class Transform { public Vector3 position; public Quaternion rotation; }

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class MonoBehaviour : Component
{
    internal bool started;
    internal void Call(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) Engine.routines.Add(routine); }
}

public class WaitForSecondsRealtime(float time) { internal double until = Time.real + time; }
public class Rigidbody2D : Component { public Vector2 velocity; public bool simulated; }
public class Collider2D : Component { }
public class Collision2D { }
public class Sprite : Object { }
public class SpriteRenderer : Component { public Sprite sprite; }
public class AudioClip : Object { public float length; }

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound: " + clip.name);
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine($"Sound: {clip.name} at {(Vector2)position}");
}

public static class Debug { public static void LogError(object message) => Console.WriteLine("Error: " + message); }

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (max - min) * random.Next(int.MaxValue) / (float)(int.MaxValue - 1);
}

/// <summary>
/// Math.Clamp throws when min exceeds max, unlike Unity's Mathf.Clamp, which does not throw.
/// </summary>
public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }

public static class Input
{
    public static Vector3 mousePosition;
    internal static bool pressed;
    public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
}

public static class Screen { public static int width; }
public static class Time { public static float timeScale = 1; internal static double real, game; }
public static class Application { internal static bool quit; public static void Quit() => quit = true; }

static class Engine
{
    internal static List<IEnumerator> routines = new();

    internal static void Boot()
    {
        GameObject.live.Clear(); routines.Clear();
        Time.timeScale = 1; Input.mousePosition = default; Application.quit = false;
        SceneManager.LoadScene(0);
        Step();
    }

    internal static void Step()
    {
        SceneManager.Apply();
        Time.real += 1 / 64.0;
        Time.game += Time.timeScale / 64.0;
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started)) { b.started = true; b.Call("Start"); }
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) b.Call("Update");
        routines.RemoveAll(r => !(r.Current is WaitForSecondsRealtime wait && Time.real < wait.until) && !r.MoveNext());
        GameObject.live.RemoveAll(g => g.due <= Time.game);
        Input.pressed = false;
    }
}
