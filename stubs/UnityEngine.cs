// Stand-in for the Unity engine (not Unity itself): the members that the scripts call; sounds print a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3(float x, float y, float z = 0f)
{
    public float x = x, y = y, z = z;
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 d = target - current;
        return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
    }
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public struct LayerMask
{
    public int value;
    public static implicit operator LayerMask(int v) => new() { value = v };
    public static implicit operator int(LayerMask m) => m.value;
}

public enum KeyCode { E, F, Q, W }

public class SerializeField : Attribute { }

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public static class Time
{
    public static float timeScale = 1f, fixedDeltaTime = 0.02f, captureDeltaTime = 0.02f, time, fixedTime;
    /// <summary>
    /// deltaTime is a fixed step here, captureDeltaTime times timeScale; Unity measures it from
    /// real frame time unless captureDeltaTime is set.
    /// </summary>
    public static float deltaTime => captureDeltaTime * timeScale;
}

/// <summary>The host sets this frame's keys by name; they clear after it.</summary>
public static class Input
{
    public static readonly HashSet<string> keys = new();
    public static bool GetKey(KeyCode key) => keys.Contains(key.ToString().ToLower());
    /// <summary>
    /// Same as GetKey here because keys last a single frame; in Unity, GetKey stays true while the
    /// key is held.
    /// </summary>
    public static bool GetKeyDown(KeyCode key) => GetKey(key);
    public static bool GetKeyDown(string name) => keys.Contains(name);
    public static bool GetButtonDown(string button) => button == "Fire1" && keys.Contains("mouse0");
    /// <summary>
    /// Jumps straight to -1, 0 or 1, without the smoothing Unity's GetAxis applies.
    /// </summary>
    public static float GetAxis(string axis) => axis == "Jump" ? (keys.Contains("space") ? 1f : 0f)
        : (keys.Contains("right") ? 1f : 0f) - (keys.Contains("left") ? 1f : 0f);
}

public static class Application
{
    public static bool quitting;
    public static void Quit()
    {
        Console.WriteLine("Application.Quit");
        quitting = true;
    }
}

public class Object
{
    internal bool destroyed;
    public static implicit operator bool(Object o) => o != null && !o.destroyed;
    public static void Destroy(GameObject o) => Engine.doomed.Add(o);
}

public class GameObject : Object
{
    public string name, tag = "Untagged";
    public int layer;
    public bool activeSelf = true;
    public readonly List<Component> components = new();
    public readonly Transform transform;
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string t) => tag == t;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeSelf);
    /// <summary>
    /// A message that no script handles is skipped silently here; with its default options, Unity
    /// logs an error.
    /// </summary>
    public void SendMessage(string methodName, object value = null) =>
        components.OfType<MonoBehaviour>().ToList().ForEach(s => Engine.Call(s, methodName, value));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

/// <summary>A child follows its parent's position, x scale and turn about y (the only turn).</summary>
public class Transform : Component
{
    public Vector3 localPosition, localScale = new(1f, 1f, 1f);
    Transform parentTransform;
    float angleY;
    public Vector3 right => new((float)Math.Cos(angleY * Math.PI / 180), 0f, -(float)Math.Sin(angleY * Math.PI / 180));
    public Vector3 up => new(0f, 1f);
    public void Rotate(float x, float y, float z) => angleY += y;
    float Mirror => parentTransform.localScale.x * parentTransform.right.x;
    public Vector3 position
    {
        get => parentTransform == null ? localPosition : parentTransform.position
            + new Vector3(localPosition.x * Mirror, localPosition.y * parentTransform.localScale.y, localPosition.z);
        set
        {
            Vector3 d = parentTransform == null ? value : value - parentTransform.position;
            localPosition = parentTransform == null ? d : new Vector3(d.x / Mirror, d.y / parentTransform.localScale.y, d.z);
        }
    }
    public Transform parent
    {
        get => parentTransform;
        set { Vector3 world = position; parentTransform = value; position = world; }
    }
}

public class MonoBehaviour : Component
{
    internal bool started;
    public static void print(object message) => Console.WriteLine(message);
    public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
}

public class Animator : Component
{
    public void Play(string stateName) => Console.WriteLine($"{name} plays {stateName}");
    public void SetTrigger(string trigger) => Console.WriteLine($"{name} triggers {trigger}");
    /// <summary>
    /// Both setters do nothing in this stub, unlike Unity, which stores the parameter.
    /// </summary>
    public void SetFloat(string key, float value) { }
    public void SetBool(string key, bool value) { }
}

public class AudioSource : Component
{
    public int plays;
    public void Play() => Console.WriteLine($"sound {name} #{++plays}");
}

public static class Gizmos
{
    public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"gizmo line {from} {to}");
    public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"gizmo circle {center} r={radius}");
}
