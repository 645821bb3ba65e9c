// A plain stand-in for the Unity engine, not the engine: the host's side, as little as lets the scripts run
// as they would in Unity: frames, messages, coroutines, simple 2D physics and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    // The build's scene list: a builder for each build index.
    public static Action[] Scenes;
    public static int Scene { get; private set; } = -1;

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> added = new List<MonoBehaviour>();
    internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    internal static int? load;
    internal static double time, unscaledTime;
    internal static bool click;

    // The mouse at a screen point, and the left button pressed for the next frame.
    public static void Click(Vector3 mousePosition)
    {
        Input.mousePosition = mousePosition;
        click = true;
    }

    public static void Frame(float seconds)
    {
        unscaledTime += seconds;
        time += seconds * Time.timeScale;

        var awoken = added.Where(behaviour => behaviour.gameObject.activeInHierarchy).ToList();
        added.RemoveAll(awoken.Contains);
        // Awake waits for a frame here; Unity calls it when an active object gets the component.
        awoken.ForEach(behaviour => Send(behaviour, "Awake"));
        foreach (var behaviour in awoken)
        {
            Send(behaviour, "Start");
            behaviour.started = true;
        }

        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(behaviour => behaviour.started)) Send(behaviour, "Update");

        foreach (var coroutine in coroutines.ToList())
            if (!(coroutine.routine.Current is WaitForSeconds wait) || wait.Over) Step(coroutine);

        Physics(seconds * Time.timeScale);
        click = false;
        Sweep();

        if (load is int index)
        {
            load = null;
            foreach (var gameObject in objects.Where(gameObject => gameObject.transform.parent == null && !gameObject.kept)) gameObject.destroyed = true;
            Sweep();
            Scene = index;
            Scenes[index]();
        }
    }

    internal static void Step((MonoBehaviour, IEnumerator routine) coroutine)
    {
        if (!coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
    }

    // Each rigidbody moves by its velocity; each pair of colliders that newly overlap gets its messages.
    static void Physics(float seconds)
    {
        // No gravity here, unlike Unity's default gravityScale of 1.
        foreach (var body in Object.FindObjectsOfType<Rigidbody2D>()) body.position += body.velocity * seconds;

        var colliders = Object.FindObjectsOfType<BoxCollider2D>();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Length; i++)
            for (int j = i + 1; j < colliders.Length; j++)
            {
                BoxCollider2D a = colliders[i], b = colliders[j];
                Vector2 distance = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
                // Unity needs a rigidbody on one of the pair and also sends stay and exit
                // messages; this stub does neither.
                if (Math.Abs(distance.x) >= reach.x || Math.Abs(distance.y) >= reach.y || !now.Add((a, b)) || touching.Contains((a, b))) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    SendAll(a.gameObject, "OnTriggerEnter2D", b);
                    SendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
        touching = now;
    }

    // What Destroy marked goes, with its children and their coroutines.
    static void Sweep()
    {
        foreach (var gameObject in objects.Where(Gone).ToList())
        {
            objects.Remove(gameObject);
            gameObject.destroyed = true;
        }
        added.RemoveAll(behaviour => behaviour.gameObject.destroyed);
        coroutines.RemoveAll(coroutine => coroutine.owner.gameObject.destroyed);
    }

    static bool Gone(GameObject gameObject) => gameObject.destroyed || (gameObject.transform.parent != null && Gone(gameObject.transform.parent.gameObject));

    static void SendAll(GameObject gameObject, string message, object argument)
    {
        foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, argument);
    }

    // Messages are found by name, private or public, as Unity finds them.
    static void Send(MonoBehaviour behaviour, string message, object argument = null) =>
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(behaviour, argument == null ? null : new[] { argument });
}
