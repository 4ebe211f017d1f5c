// A plain stand-in for the Unity engine: only the members the game's scripts and the example call, and a frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.Reflection.BindingFlags;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original)
    {
        GameObject copy = original.Copy(null);
        // Always activates the copy, unlike Unity, which keeps the original's active state, so a
        // clone of an inactive template is active here.
        copy.name += "(Clone)";
        copy.SetActive(true);
        return copy;
    }

    public static T[] FindObjectsOfType<T>() => GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal static List<GameObject> scene = new();
    internal List<Component> components = new();
    public Transform transform;
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        scene.Add(this);
    }

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => active = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public static GameObject Find(string name) => scene.Find(g => g.name == name && g.activeInHierarchy);

    internal GameObject Copy(Transform parent)
    {
        GameObject copy = new(name) { active = active };
        copy.transform.localPosition = transform.localPosition;
        copy.transform.localScale = transform.localScale;
        if (parent != null)
        {
            copy.transform.SetParent(parent);
        }
        copy.components.AddRange(components.Select(c => c.CopyTo(copy)));
        foreach (Transform child in transform.children)
        {
            child.gameObject.Copy(copy.transform);
        }
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject copy)
    {
        Component component = (Component)MemberwiseClone();
        component.gameObject = copy;
        return component;
    }
}

public class Transform : Component
{
    public Vector3 localPosition, localScale = new(1, 1, 1);
    public Transform parent { get; private set; }
    internal List<Transform> children = new();
    float angle;

    public Vector3 position
    {
        // Adds only the parent's position and ignores its rotation and scale, unlike Unity.
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    internal float scale => localScale.x * (parent == null ? 1 : parent.scale);

    public Vector3 up => new(-MathF.Sin(angle * MathF.PI / 180), MathF.Cos(angle * MathF.PI / 180), 0);

    public Vector3 forward => new(0, 0, 1);

    /// <summary>
    /// Keeps only the z angle; Unity rotates about all three axes.
    /// </summary>
    public void Rotate(Vector3 eulers) => angle += eulers.z;

    public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);

    /// <summary>
    /// Keeps the local position, so the world position shifts with the new parent, unlike Unity's
    /// default of keeping the world position; the old parent also keeps this child in its list.
    /// </summary>
    public void SetParent(Transform parent)
    {
        this.parent = parent;
        parent.children.Add(this);
    }
}

public class MonoBehaviour : Component
{
    internal bool awake, started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new() { routine = routine };
        if (coroutine.Step())
        {
            Coroutine.running.Add(coroutine);
        }
        return coroutine;
    }

    internal void Send(string message, params object[] args)
    {
        try
        {
            GetType().GetMethod(message, Instance | Public | NonPublic)?.Invoke(this, args);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
        }
    }
}

public class Coroutine
{
    internal static List<Coroutine> running = new();
    internal IEnumerator routine;
    float wait;

    internal bool Step()
    {
        if ((wait -= Time.deltaTime) > 0)
        {
            return true;
        }
        if (!routine.MoveNext())
        {
            return false;
        }
        wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        return true;
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

//Unity's player loop: Awake, Start, physics and triggers, Update, coroutines, then a pending scene load
public static class PlayerLoop
{
    static HashSet<(Collider2D, Collider2D)> contacts = new();

    public static void Frame()
    {
        for (MonoBehaviour[] waking; (waking = Object.FindObjectsOfType<MonoBehaviour>().Where(m => !m.awake).ToArray()).Length > 0;)
        {
            foreach (MonoBehaviour script in waking)
            {
                script.awake = true;
                script.Send("Awake");
            }
        }
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(m => !m.started))
        {
            script.started = true;
            script.Send("Start");
        }
        foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            body.transform.position += body.velocity * Time.deltaTime;
            Collider2D a = body.GetComponent<Collider2D>();
            foreach (Collider2D b in Object.FindObjectsOfType<Collider2D>().Where(b => b != a))
            {
                Vector3 gap = a.transform.position - b.transform.position;
                bool touching = new Vector3(gap.x, gap.y, 0).magnitude < a.radius * a.transform.scale + b.radius * b.transform.scale;
                if (touching && contacts.Add((a, b)))
                {
                    Tell("OnTriggerEnter2D", a, b);
                }
                if (touching)
                {
                    Tell("OnTriggerStay2D", a, b);
                }
                else if (contacts.Remove((a, b)))
                {
                    Tell("OnTriggerExit2D", a, b);
                }
            }
        }
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            script.Send("Update");
        }
        foreach (Coroutine coroutine in Coroutine.running.ToArray())
        {
            if (!coroutine.Step())
            {
                Coroutine.running.Remove(coroutine);
            }
        }
        Input.down.Clear();
        if (SceneManager.pending != null)
        {
            GameObject.scene.Clear();
            contacts.Clear();
            Coroutine.running.Clear();
            SceneManager.Swap();
        }
    }

    static void Tell(string message, Collider2D a, Collider2D b)
    {
        foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>())
        {
            script.Send(message, b);
        }
        foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>())
        {
            script.Send(message, a);
        }
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 toTarget = target - current;
        float distance = toTarget.magnitude;
        return distance <= maxDistanceDelta ? target : current + toTarget / distance * maxDistanceDelta;
    }
}

public struct Vector4
{
    public float x, y, z, w;

    public Vector4(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

    public static implicit operator Color(Vector4 v) => new(v.x, v.y, v.z, v.w);
}

public static class Mathf
{
    public static float Abs(float f) => MathF.Abs(f);
    public static float Ceil(float f) => MathF.Ceiling(f);
    public static float Round(float f) => MathF.Round(f);
}

public static class Random
{
    static System.Random random = new();

    public static void InitState(int seed) => random = new(seed);

    public static int Range(int min, int max) => random.Next(min, max);

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// A fixed sixtieth of a second per frame, scaled by timeScale, unlike Unity's measured frame
    /// time.
    /// </summary>
    public static float deltaTime => timeScale / 60;
}

public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Escape }

public static class Input
{
    static HashSet<KeyCode> held = new();
    internal static HashSet<KeyCode> down = new();

    public static void Press(IEnumerable<KeyCode> keys)
    {
        held = new(keys);
        down = new(keys);
    }

    public static bool GetKey(KeyCode key) => held.Contains(key);

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    public static bool anyKeyDown => down.Count > 0;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class Rigidbody2D : Component
{
    public Vector3 velocity;

    public void AddForce(Vector3 force) => velocity += new Vector3(force.x, force.y, 0) * Time.deltaTime;
}

public class Collider2D : Component
{
    public float radius;
}

public class SpriteRenderer : Component
{
    public Color color;
}

public class Camera : Component
{
    public float orthographicSize = 5;
    public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();
}

public class AudioClip : Object
{
    public bool LoadAudioData() => true;
}

public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying { get; private set; }

    /// <summary>
    /// isPlaying never resets here, unlike Unity, where it turns false when the clip ends.
    /// </summary>
    public void Play() => isPlaying = clip != null;
}
