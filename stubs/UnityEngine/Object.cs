// A plain stand-in for the Unity engine, not the engine: only what WarPlane's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Only a GameObject is marked; destroying a component does nothing in this stub, whereas Unity
    /// removes that component.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is GameObject gameObject) gameObject.destroyed = true;
    }

    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    // Copies the object with its children and components; references inside the copy point into the copy.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copies = new Dictionary<Object, Object>();
        var copy = original.Copy(null, copies);
        copy.name += "(Clone)";
        // The copy is always active here, while Unity's clone of an inactive object stays
        // inactive.
        copy.active = true;
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var behaviour in copies.Values.OfType<MonoBehaviour>())
            foreach (var field in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.GetValue(behaviour) is Object reference && copies.TryGetValue(reference, out var inCopy)) field.SetValue(behaviour, inCopy);
        return copy;
    }

    public static T[] FindObjectsOfType<T>() where T : Object =>
        Engine.objects.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.components).OfType<T>().ToArray();

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool active = true, destroyed, kept;
    public string tag = "Untagged";

    public GameObject(string name)
    {
        this.name = name;
        Add(new Transform());
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => active = value;
    public T AddComponent<T>() where T : Component, new() => Add(new T());
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    internal T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        if (component is MonoBehaviour behaviour) Engine.added.Add(behaviour);
        return component;
    }

    internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
    {
        var copy = new GameObject(name) { tag = tag, active = active };
        copies[this] = copy;
        copies[transform] = copy.transform;
        copy.transform.parent = parent;
        copy.transform.localPosition = transform.localPosition;
        copy.transform.localScale = transform.localScale;
        copy.transform.angle = transform.angle;
        foreach (var component in components.Skip(1)) copies[component] = copy.Add(component.Clone());
        foreach (var child in transform.children.ToList()) child.gameObject.Copy(copy.transform, copies);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>()
    {
        var component = GetComponent<T>();
        return component != null || transform.parent == null ? component : transform.parent.GetComponentInParent<T>();
    }

    public T GetComponentInChildren<T>()
    {
        var component = GetComponent<T>();
        foreach (var child in transform.children)
            if (component == null) component = child.GetComponentInChildren<T>();
        return component;
    }

    /// <summary>
    /// A shallow copy, so arrays and lists are shared with the original, where Unity copies
    /// serialized fields.
    /// </summary>
    internal Component Clone() => (Component)MemberwiseClone();
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        Engine.coroutines.Add((this, routine));
        Engine.Step((this, routine));
    }

    public static void print(object message) => Console.WriteLine(message);
}

// The game is 2D: a transform turns about z only, and a child moves and turns with its parent.
public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    internal float angle;
    Transform parentTransform;
    public Vector3 localPosition, localScale = new Vector3(1, 1, 1);

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    float Degrees => angle + (parent?.Degrees ?? 0);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.Degrees);
        set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.Degrees);
    }

    public Quaternion rotation
    {
        get => new Quaternion { degrees = Degrees };
        set => angle = value.degrees - (parent?.Degrees ?? 0);
    }

    public Vector3 up => Turn(new Vector3(0, 1, 0), Degrees);
    public Vector3 right => Turn(new Vector3(1, 0, 0), Degrees);

    static Vector3 Turn(Vector3 v, float degrees)
    {
        double radians = degrees / Mathf.Rad2Deg, cos = Math.Cos(radians), sin = Math.Sin(radians);
        return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
    }
}
