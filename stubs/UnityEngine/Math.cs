// Plain stand-in for the Unity engine: 2D vectors, rotations about z, maths, random numbers, time and colours.
using System;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
    public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public static Vector2 Reflect(Vector2 inDirection, Vector2 inNormal) => inDirection - inNormal * (2 * (inDirection.x * inNormal.x + inDirection.y * inNormal.y));

    public static Vector2 Perpendicular(Vector2 inDirection) => new Vector2(-inDirection.y, inDirection.x);

    public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }

    public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 forward => new Vector3(0, 0, 1);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

    public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) => inDirection - inNormal * (2 * (inDirection.x * inNormal.x + inDirection.y * inNormal.y + inDirection.z * inNormal.z));
}

public struct Quaternion
{
    float angle;

    public static Quaternion identity => default;
    public Vector3 eulerAngles => new Vector3(0, 0, (angle % 360 + 360) % 360);

    public static Quaternion operator *(Quaternion a, Quaternion b) => Euler(0, 0, a.angle + b.angle);

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        double radians = rotation.angle * Math.PI / 180;
        float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
        return new Vector3(point.x * cos - point.y * sin, point.x * sin + point.y * cos, point.z);
    }

    /// <summary>
    /// Only the z angle is kept and x and y are dropped, unlike Unity, where Euler builds a full 3D
    /// rotation.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = z };

    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

    /// <summary>
    /// Only the x and y of upwards are used and forward is ignored, unlike Unity, which builds the
    /// rotation from both vectors.
    /// </summary>
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) => Euler(0, 0, (float)(Math.Atan2(-upwards.x, upwards.y) * 180 / Math.PI));

    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float turn = ((to.angle - from.angle) % 360 + 540) % 360 - 180;
        // A negative maxDegreesDelta makes Math.Clamp throw here, whereas Unity then turns away
        // from the target.
        return Euler(0, 0, from.angle + Math.Clamp(turn, -maxDegreesDelta, maxDegreesDelta));
    }
}

public static class Mathf
{
    public const float Infinity = float.PositiveInfinity;

    public static float Abs(float f) => Math.Abs(f);

    public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Random
{
    static System.Random generator = new System.Random();

    /// <summary>
    /// Seeds System.Random, so a given seed yields other numbers than Unity's own generator would.
    /// </summary>
    public static void InitState(int seed) => generator = new System.Random(seed);

    public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale = 1;
}

public struct Color
{
    public float r;
    public float g;
    public float b;
    public float a;
}

public struct Color32
{
    public byte r;
    public byte g;
    public byte b;
    public byte a;

    public Color32(byte r, byte g, byte b, byte a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static implicit operator Color(Color32 c) => new Color { r = c.r / 255f, g = c.g / 255f, b = c.b / 255f, a = c.a / 255f };
}
