// Plain stand-in for the Unity engine: 2D bodies, contacts of boxes and edges, and ray casts. No collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum RigidbodyConstraints2D
{
    None,
    FreezeAll = 7
}

public class PhysicsMaterial2D : Object
{
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    public bool isKinematic;
    public RigidbodyConstraints2D constraints;
    public PhysicsMaterial2D sharedMaterial;
}

public class Collider2D : Component
{
    public bool isTrigger;

    internal virtual float Cast(Vector2 origin, Vector2 direction) => -1;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
    public Vector2 offset;

    internal Vector2[] Bounds()
    {
        Vector2[] corners = new[] { -0.5f, 0.5f }.SelectMany(x => new[] { -0.5f, 0.5f }, (x, y) => (Vector2)transform.TransformPoint(offset + new Vector2(x * size.x, y * size.y))).ToArray();
        return new[] { new Vector2(corners.Min(c => c.x), corners.Min(c => c.y)), new Vector2(corners.Max(c => c.x), corners.Max(c => c.y)) };
    }

    internal override float Cast(Vector2 origin, Vector2 direction)
    {
        Vector2[] bounds = Bounds();
        float near = 0, far = Mathf.Infinity;
        Clip(origin.x, direction.x, bounds[0].x, bounds[1].x, ref near, ref far);
        Clip(origin.y, direction.y, bounds[0].y, bounds[1].y, ref near, ref far);
        return near <= far ? near : -1;
    }

    static void Clip(float origin, float direction, float min, float max, ref float near, ref float far)
    {
        if (direction == 0)
        {
            far = origin < min || origin > max ? -1 : far;
            return;
        }
        float first = (min - origin) / direction, second = (max - origin) / direction;
        near = Math.Max(near, Math.Min(first, second));
        far = Math.Min(far, Math.Max(first, second));
    }
}

/// <summary>
/// A polygon collider acts as a box of the given size and offset here, whereas Unity uses the
/// polygon's own points.
/// </summary>
public class PolygonCollider2D : BoxCollider2D
{
}

public class EdgeCollider2D : Collider2D
{
    public Vector2[] points = new Vector2[0];

    public void SetPoints(List<Vector2> points) => this.points = points.ToArray();

    internal IEnumerable<(Vector2 from, Vector2 to)> Segments()
    {
        Vector2[] world = points.Select(p => (Vector2)transform.TransformPoint(p)).ToArray();
        return world.Zip(world.Skip(1));
    }

    internal override float Cast(Vector2 origin, Vector2 direction)
    {
        float nearest = -1;
        foreach ((Vector2 from, Vector2 to) in Segments())
        {
            Vector2 edge = to - from, start = from - origin;
            float across = Cross(direction, edge), t = Cross(start, edge) / across, s = Cross(start, direction) / across;
            if (across != 0 && t >= 0 && s >= 0 && s <= 1 && (nearest < 0 || t < nearest))
            {
                nearest = t;
            }
        }
        return nearest;
    }

    static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;
}

public struct ContactPoint2D
{
    public Vector2 normal;
}

public class Collision2D
{
    public GameObject gameObject;
    public ContactPoint2D[] contacts;

    public Transform transform => gameObject.transform;
}

public struct RaycastHit2D
{
    public Vector2 point;
}

public static class Physics2D
{
    internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

    public static void IgnoreLayerCollision(int layer1, int layer2)
    {
        ignored.Add((layer1, layer2));
        ignored.Add((layer2, layer1));
    }

    public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
    {
        Vector2 along = direction.normalized;
        // Colliders on every layer are hit here, including the Ignore Raycast layer, which Unity's
        // default mask skips.
        return Colliders().Select(c => c.Cast(origin, along)).Where(t => t >= 0)
            .OrderBy(t => t).Select(t => new RaycastHit2D { point = origin + along * t }).ToArray();
    }

    static Collider2D[] Colliders() => Engine.Active().SelectMany(o => o.components.OfType<Collider2D>()).ToArray();

    internal static void Simulate(float deltaTime)
    {
        foreach (Rigidbody2D body in Engine.Active().SelectMany(o => o.components.OfType<Rigidbody2D>()))
        {
            body.velocity += body.isKinematic ? Vector2.zero : new Vector2(0, -9.81f) * (body.gravityScale * deltaTime);
            body.transform.position += (Vector3)(body.constraints == RigidbodyConstraints2D.FreezeAll ? Vector2.zero : body.velocity * deltaTime);
        }
        Collider2D[] colliders = Colliders();
        HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                if (Pairs(a, b) && Touch(a, b, out Vector2 normal) && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Enter(a, b, normal);
                    Enter(b, a, -normal);
                }
            }
        }
        // Only enter messages are sent here, so OnCollisionStay2D, OnCollisionExit2D,
        // OnTriggerStay2D and OnTriggerExit2D never fire, unlike in Unity.
        touching = now;
    }

    static bool Pairs(Collider2D a, Collider2D b)
    {
        // A body is looked for only on the collider's own object, whereas Unity also attaches a
        // collider to a Rigidbody2D on a parent.
        Rigidbody2D first = a.GetComponent<Rigidbody2D>(), second = b.GetComponent<Rigidbody2D>();
        bool moving = first != null && !first.isKinematic || second != null && !second.isKinematic;
        return a.gameObject != b.gameObject && !ignored.Contains((a.gameObject.layer, b.gameObject.layer))
            && (first != null || second != null) && (moving || a.isTrigger || b.isTrigger);
    }

    static bool Touch(Collider2D a, Collider2D b, out Vector2 normal)
    {
        normal = Vector2.zero;
        if (a is BoxCollider2D first && b is BoxCollider2D second)
        {
            Vector2[] p = first.Bounds(), q = second.Bounds();
            float x = Math.Min(p[1].x, q[1].x) - Math.Max(p[0].x, q[0].x), y = Math.Min(p[1].y, q[1].y) - Math.Max(p[0].y, q[0].y);
            Vector2 apart = p[0] + p[1] - q[0] - q[1];
            normal = x < y ? new Vector2(Math.Sign(apart.x), 0) : new Vector2(0, Math.Sign(apart.y));
            return x > 0 && y > 0;
        }
        EdgeCollider2D edges = a as EdgeCollider2D ?? b as EdgeCollider2D;
        BoxCollider2D box = a as BoxCollider2D ?? b as BoxCollider2D;
        foreach ((Vector2 from, Vector2 to) in box == null ? Enumerable.Empty<(Vector2, Vector2)>() : edges.Segments())
        {
            float t = box.Cast(from, to - from);
            if (t >= 0 && t <= 1)
            {
                normal = Vector2.Perpendicular(to - from).normalized;
                return true;
            }
        }
        return false;
    }

    static void Enter(Collider2D self, Collider2D other, Vector2 normal)
    {
        if (self.isTrigger || other.isTrigger)
        {
            Engine.SendAll(self.gameObject, "OnTriggerEnter2D", other);
        }
        else
        {
            Engine.SendAll(self.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject, contacts = new[] { new ContactPoint2D { normal = normal } } });
        }
    }
}
