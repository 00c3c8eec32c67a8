// Stand-in for the Unity engine: the members the game calls, and the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class HideInInspector : Attribute { }

public struct Vector2
{
    public float x;
}

public struct Vector3
{
    public float x, y, z;
    public static Vector3 zero => default;
    public static Vector3 up => new Vector3 { y = 1 };
    public static Vector3 right => new Vector3 { x = 1 };
    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3 { x = v.X, y = v.Y, z = v.Z };
}

public struct Quaternion
{
    internal N.Quaternion q;
    public static Quaternion identity => new Quaternion { q = N.Quaternion.Identity };
}

public static class Time
{
    public static float deltaTime;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    /// <summary>
    /// Unity's float Range can return max; NextSingle stays below 1, so this never does.
    /// </summary>
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public enum KeyCode { A, D }

public enum TouchPhase { Began, Moved, Ended }

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
    public int fingerId;
}

public static class Input
{
    public static Touch[] touches = { };
    public static HashSet<KeyCode> keys = new();
    public static bool GetKey(KeyCode key) => keys.Contains(key);
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy starts active even when the original is not, and its Awake runs at once. Unity
        // keeps the original's active state and defers an inactive copy's Awake.
        GameObject copy = new GameObject(original.name) { tag = original.tag };
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.position = position;
        copy.transform.rotation = rotation.q;
        copy.components.OfType<MonoBehaviour>().Where(Engine.awoken.Add).ToList().ForEach(m => Engine.Call(m, "Awake"));
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0f)
    {
        Engine.dying.Remove(obj);
        // Without a delay the object leaves the list at once, whereas Unity waits until the end of
        // the frame.
        if (t > 0f) Engine.dying[obj] = t; else Engine.objects.Remove(obj);
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    internal List<Component> components = new();
    public Transform transform => GetComponent<Transform>();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        // Unlike Unity, adding a script does not run its Awake here; the next Engine.Step runs it.
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public void SendMessage(string methodName, object value) =>
        components.OfType<MonoBehaviour>().ToList().ForEach(m => Engine.Call(m, methodName, value));
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;
    public bool enabled = true;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component
{
    public Vector3 position;
    internal N.Quaternion rotation = N.Quaternion.Identity;
    public Vector3 up => N.Vector3.Transform(N.Vector3.UnitY, rotation);
    public Vector3 forward => N.Vector3.Transform(N.Vector3.UnitZ, rotation);

    static N.Quaternion AngleAxis(Vector3 axis, float angle) =>
        N.Quaternion.CreateFromAxisAngle(axis, angle * MathF.PI / 180f);

    public void Rotate(Vector3 axis, float angle) => rotation *= AngleAxis(axis, angle);

    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        N.Quaternion turn = AngleAxis(axis, angle);
        position = point + N.Vector3.Transform(position - (N.Vector3)point, turn);
        rotation = turn * rotation;
    }
}

public class MonoBehaviour : Component { }

public class Collider : Component { }

public class MeshCollider : Collider
{
    public Mesh sharedMesh;
}

public class Renderer : Component { }

public class Mesh : Object { }

public class MeshFilter : Component
{
    /// <summary>
    /// This is a plain field, whereas Unity's mesh getter hands back an instanced copy of the
    /// shared mesh.
    /// </summary>
    public Mesh mesh;
}

public class AudioSource : Component
{
    public void Play() => Console.WriteLine($"sound: {gameObject.name}");
}

public static class Engine
{
    public static List<GameObject> objects = new();
    internal static Dictionary<GameObject, float> dying = new();
    internal static HashSet<MonoBehaviour> awoken = new(), started = new();

    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        scripts.Where(awoken.Add).ToList().ForEach(m => Call(m, "Awake"));
        scripts.Where(m => m.enabled && started.Add(m)).ToList().ForEach(m => Call(m, "Start"));
        scripts.Where(m => m.enabled).ToList().ForEach(m => Call(m, "Update"));
        dying.Keys.ToList().ForEach(o => Object.Destroy(o, dying[o] - deltaTime));
    }

    internal static void Call(MonoBehaviour m, string methodName, params object[] args) =>
        m.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, args);
}
