// A plain stand-in for the Unity engine: only the members that src/ calls, plus the internal ones
// that the example host drives it with. No physics, drawing or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z = 0)
{
    public static Vector3 zero => default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public enum KeyCode { Space, D, Q }

public enum ForceMode2D { Impulse }

public static class Time
{
    public static float deltaTime;
    internal static float time;
}

public static class Input
{
    internal static readonly HashSet<KeyCode> held = new();
    public static bool GetKey(KeyCode key) => held.Contains(key);
    /// <summary>
    /// Same as GetKey in this stub, whereas Unity's GetKeyDown is true only in the frame the key
    /// goes down.
    /// </summary>
    public static bool GetKeyDown(KeyCode key) => held.Contains(key);
    /// <summary>
    /// Only D and Q count, giving exactly -1, 0 or 1 with no smoothing, unlike Unity's configurable
    /// input axis.
    /// </summary>
    public static float GetAxis(string axisName) =>
        axisName == "Horizontal" ? (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.Q) ? 1 : 0) : 0;
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public class AudioClip { public string name; }

public static class Resources
{
    public static T Load<T>(string path) where T : AudioClip, new() =>
        File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav")) ? new T { name = path } : null;
}

public class Transform { public Vector3 position; }

public class GameObject
{
    public string tag = "Untagged";
    public readonly Transform transform = new();
    public bool activeSelf { get; private set; } = true;
    readonly List<Component> components = new();

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }

    public void SendMessage(string methodName, object value = null)
    {
        foreach (var component in components)
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, value == null ? null : new[] { value });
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
    internal static readonly List<(float due, IEnumerator routine)> routines = new();

    public void StartCoroutine(IEnumerator routine) => Resume(routine);

    /// <summary>
    /// Only WaitForSeconds yields are handled; any other yielded value makes the cast throw, while
    /// Unity also accepts yielding null.
    /// </summary>
    static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((Time.time + ((WaitForSeconds)routine.Current).seconds, routine));
    }

    internal static void RunDue()
    {
        foreach (var entry in routines.ToArray())
            if (entry.due <= Time.time && routines.Remove(entry))
                Resume(entry.routine);
    }
}

public record WaitForSeconds(float seconds);

public class SpriteRenderer : Component { public bool flipX; }

public class Animator : Component
{
    readonly Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new(velocity.x + force.x, velocity.y + force.y);
}

public class Collider2D : Component { }

public class Collision2D { public GameObject gameObject; }

public class AudioSource : Component
{
    internal static readonly List<string> played = new();
    public void PlayOneShot(AudioClip clip) { if (clip != null) played.Add(clip.name); }
}
