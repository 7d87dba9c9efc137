// A plain stand-in for the Unity engine, which can't be had here: only what src/ and the example
// call. Its only physics is a ground plane through the origin.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 down => up * -1;
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Angle(Vector3 a, Vector3 b) => MathF.Acos(Math.Clamp(Dot(a.normalized, b.normalized), -1, 1)) / Quaternion.Rad;
    public static Vector3 ProjectOnPlane(Vector3 v, Vector3 n) => v - n * (Dot(v, n) / Dot(n, n));
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    internal const float Rad = MathF.PI / 180;
    N.Quaternion q;

    Quaternion(N.Quaternion q) => this.q = q;

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

    public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));

    public static Quaternion LookRotation(Vector3 forward) => forward.magnitude == 0 ? identity : Euler(-MathF.Asin(forward.normalized.y) / Rad, MathF.Atan2(forward.x, forward.z) / Rad, 0);

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float angle = 2 * MathF.Acos(Math.Min(Math.Abs(N.Quaternion.Dot(from.q, to.q)), 1)) / Rad;
        return angle == 0 ? to : new Quaternion(N.Quaternion.Slerp(from.q, to.q, Math.Min(1, maxDegreesDelta / angle)));
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

    public static Vector3 operator *(Quaternion a, Vector3 v)
    {
        N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
        return new Vector3(r.X, r.Y, r.Z);
    }
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Clamp01(float value) => Clamp(value, 0, 1);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public static class Time
{
    /// <summary>
    /// The step is fixed at 0.02 seconds here, whereas Unity measures each frame's real interval.
    /// </summary>
    public static float deltaTime = 0.02f;
    public static float time;
    internal static List<(MonoBehaviour owner, IEnumerator routine, float due)> waiting = new();

    // Runs a coroutine to its next yield, then keeps it until its WaitForSeconds is over.
    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            waiting.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // The example's clock step: a frame on, then the coroutines that are due in it.
    public static void Step()
    {
        time += deltaTime;
        foreach (var w in waiting.Where(w => w.due < time + deltaTime / 2).ToList())
        {
            if (waiting.Remove(w))
                Resume(w.owner, w.routine);
        }
    }
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Input
{
    public static Dictionary<string, float> axes = new();

    /// <summary>
    /// An axis that has not been set reads as 0 in this stub, whereas Unity throws for an axis name
    /// that is not defined.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Log("Error: " + message);
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
}

public static class Application
{
    internal static bool quitting;

    /// <summary>
    /// This only sets a flag that the example's loop checks. Unity ends the player.
    /// </summary>
    public static void Quit() => quitting = true;
}

public class GameObject
{
    public string tag = "Untagged";
    public Transform transform;
    List<Component> components = new();

    public GameObject() => transform = AddComponent<Transform>();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Calls the method, private too, on each component that has it.
    public void SendMessage(string methodName, object value = null)
    {
        // A message that no component can receive is silently dropped here, whereas Unity's
        // SendMessage logs an error by default.
        foreach (Component c in components)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
}

public class Transform : Component
{
    public Vector3 position;
    /// <summary>
    /// These are separate fields here, so setting one leaves the other unchanged, whereas in Unity
    /// rotation follows localRotation through the parent chain.
    /// </summary>
    public Quaternion rotation = Quaternion.identity, localRotation = Quaternion.identity;
    public List<Transform> children = new();

    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 right => rotation * new Vector3(1, 0, 0);

    public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Time.Resume(this, routine);
    public void StopAllCoroutines() => Time.waiting.RemoveAll(w => w.owner == this);
}

public class Collider : Component
{
}

public class Camera : Component
{
}

public struct RaycastHit
{
    public Vector3 normal;
}

public static class Physics
{
    // The ground: the plane through the origin with this normal.
    public static Vector3 ground = Vector3.up;

    /// <summary>
    /// Only the ground plane can be hit here, and hit.normal is set even on a miss. Unity tests the
    /// colliders in the scene.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
    {
        hit = new RaycastHit { normal = ground };
        float distance = -Vector3.Dot(ground, origin) / Vector3.Dot(ground, direction.normalized);
        return distance >= 0 && distance <= maxDistance;
    }
}

public class CharacterController : Collider
{
    public bool isGrounded;
    public float height = 2, radius = 0.5f, slopeLimit = 45;

    // Moves, then lifts the capsule's lower end sphere back out of the ground where it went in.
    public void Move(Vector3 motion)
    {
        transform.position += motion;
        float depth = radius - Vector3.Dot(Physics.ground, transform.position + Vector3.down * (height / 2 - radius));
        if (depth > 0)
            transform.position += Physics.ground * depth;
        isGrounded = depth > -1e-3f;
    }
}
