// A plain stand-in for the Unity engine, not the engine: only what WarPlane's scripts call.
// It draws nothing and plays no sound: a sound prints its clip's name.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override string ToString() => $"({x:0.0}, {y:0.0})";
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

// The game is 2D: a rotation is its angle about z, in degrees.
public struct Quaternion
{
    internal float degrees;
    public static Quaternion identity => default;
}

public static class Mathf
{
    public const float Rad2Deg = (float)(180 / Math.PI);
    public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
}

public static class Random
{
    static readonly System.Random random = new System.Random();
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}

public static class Time
{
    public static float timeScale = 1f;
}

public static class Input
{
    public static Vector3 mousePosition;
    /// <summary>
    /// Only the left button (0) is ever pressed, and only on the frame after Engine.Click.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && Engine.click;
}

public static class Application
{
    public static void Quit() => Environment.Exit(0);
}

// One screen unit is one world unit, offset by the camera's position.
public class Camera : Component
{
    public static Camera main => Object.FindObjectOfType<Camera>();
    /// <summary>
    /// The screen point is just shifted by the camera's position, with no pixels or projection as
    /// in Unity.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) => position + transform.position;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public Vector2 position { get => transform.position; set => transform.position = value; }
    public float rotation { get => transform.rotation.degrees; set => transform.rotation = new Quaternion { degrees = value }; }
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
}

public class Collision2D
{
    public GameObject gameObject { get; }
    internal Collision2D(GameObject gameObject) => this.gameObject = gameObject;
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public float volume = 1, pitch = 1, reverbZoneMix = 1;
    /// <summary>
    /// Prints "sound: " and the clip's name instead of playing it.
    /// </summary>
    public void Play() => Console.WriteLine("sound: " + clip.name);
}

// Game time: it does not run while Time.timeScale is 0.
public class WaitForSeconds
{
    readonly double until;
    readonly bool realtime;
    public WaitForSeconds(float seconds) : this(seconds, false) { }
    internal WaitForSeconds(float seconds, bool realtime) { this.realtime = realtime; until = Now + seconds; }
    double Now => realtime ? Engine.unscaledTime : Engine.time;
    internal bool Over => Now >= until;
}

public class WaitForSecondsRealtime : WaitForSeconds
{
    public WaitForSecondsRealtime(float time) : base(time, true) { }
}

public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
public class SpaceAttribute : Attribute { }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
