// Stand-in for the Unity engine: colliders, Rigidbody and a box-overlap physics step that sends trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;


public class Collider : Component
{
    internal Rigidbody rb; internal Bounds box;
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
    public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    internal virtual Bounds LocalBox => new Bounds(Vector3.zero, Vector3.one);
    /// <summary>
    /// The overlap test uses the world axis-aligned box around the rotated, scaled collider, so
    /// tilted colliders can touch here where Unity's exact shapes would not.
    /// </summary>
    internal Bounds WorldBounds()
    {
        var lb = LocalBox; var t = transform;
        Vector3 pos = t.position, sc = t.lossyScale, mn = Vector3.one * float.MaxValue, mx = Vector3.one * float.MinValue;
        var rot = t.rotation;
        for (int i = 0; i < 8; i++)
        {
            var e = new Vector3((i & 1) == 0 ? -lb.extents.x : lb.extents.x, (i & 2) == 0 ? -lb.extents.y : lb.extents.y, (i & 4) == 0 ? -lb.extents.z : lb.extents.z);
            var p = pos + rot * Vector3.Scale(sc, lb.center + e);
            mn = Vector3.Min(mn, p); mx = Vector3.Max(mx, p);
        }
        return new Bounds((mn + mx) * 0.5f, mx - mn);
    }
}

public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;
    internal override Bounds LocalBox => new Bounds(center, size);
}

// Wheel colliders take no part in the overlap step.
public class WheelCollider : Collider
{
}

/// <summary>
/// Holds values only: the physics step here moves no bodies and ignores velocity, gravity and mass,
/// whereas Unity simulates its Rigidbody.
/// </summary>
public class Rigidbody : Component
{
    public Vector3 velocity { get; set; }
    public bool isKinematic { get; set; }
    public bool useGravity { get; set; } = true;
    public float mass { get; set; } = 1;
}

/// <summary>
/// Carries only the two colliders; Unity's ContactPoint also gives the contact point, normal and
/// separation.
/// </summary>
public struct ContactPoint
{
    public Collider thisCollider { get; internal set; }
    public Collider otherCollider { get; internal set; }
}

public class Collision
{
    public Vector3 relativeVelocity { get; internal set; }
    public Rigidbody rigidbody { get; internal set; }
    public Collider collider { get; internal set; }
    public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    public ContactPoint[] contacts { get; internal set; }
}

public static class Physics
{
    sealed class Pair { public Collider a, b; public bool trigger; public int stamp; }
    static readonly List<Collider> colliders = new List<Collider>();
    static readonly Dictionary<long, Pair> pairs = new Dictionary<long, Pair>();
    static int stamp;

    internal static void Register(Component c) { if (c is Collider k) colliders.Add(k); }
    internal static void Reset() { colliders.Clear(); pairs.Clear(); }

    // Tests each Rigidbody's colliders against every other enabled collider as world axis-aligned boxes.
    internal static void Step()
    {
        colliders.RemoveAll(c => c.destroyed);
        var act = new List<Collider>();
        foreach (var c in colliders)
            if (c.enabled && !(c is WheelCollider) && c.gameObject.activeInHierarchy) { c.rb = c.attachedRigidbody; c.box = c.WorldBounds(); act.Add(c); }
        stamp++;
        foreach (var a in act)
        {
            if (a.rb == null) continue;
            foreach (var b in act)
            {
                if (b == a || ReferenceEquals(b.rb, a.rb)) continue;
                if (b.rb != null && b.id < a.id) continue;
                bool trig = a.isTrigger || b.isTrigger;
                if (!trig && a.rb.isKinematic && (b.rb == null || b.rb.isKinematic)) continue;
                if (!a.box.Intersects(b.box)) continue;
                long key = Math.Min(a.id, b.id) * 0x100000000L + Math.Max(a.id, b.id);
                if (pairs.TryGetValue(key, out var p))
                {
                    p.stamp = stamp;
                    if (p.trigger) { Deliver(a, "OnTriggerStay", b); Deliver(b, "OnTriggerStay", a); }
                    continue;
                }
                pairs[key] = new Pair { a = a, b = b, trigger = trig, stamp = stamp };
                if (trig) { Deliver(a, "OnTriggerEnter", b); Deliver(b, "OnTriggerEnter", a); }
                else { Deliver(a, "OnCollisionEnter", Hit(a, b)); Deliver(b, "OnCollisionEnter", Hit(b, a)); }
            }
        }
        foreach (var kv in pairs.Where(kv => kv.Value.stamp != stamp).ToArray())
        {
            pairs.Remove(kv.Key);
            var p = kv.Value;
            if (p.trigger) { Deliver(p.a, "OnTriggerExit", p.b); Deliver(p.b, "OnTriggerExit", p.a); }
            else { Deliver(p.a, "OnCollisionExit", Hit(p.a, p.b)); Deliver(p.b, "OnCollisionExit", Hit(p.b, p.a)); }
        }
    }

    static Collision Hit(Collider a, Collider b)
    {
        Vector3 va = a.rb != null ? a.rb.velocity : Vector3.zero, vb = b.rb != null ? b.rb.velocity : Vector3.zero;
        var cp = new ContactPoint { thisCollider = a, otherCollider = b };
        return new Collision { collider = b, rigidbody = b.rb, relativeVelocity = vb - va, contacts = new[] { cp } };
    }

    // To the collider's object and, when it differs, the object of its Rigidbody; disabled scripts get it too.
    static void Deliver(Collider self, string msg, object arg)
    {
        if (self.destroyed) return;
        var rb = self.attachedRigidbody;
        var targets = rb != null && rb.gameObject != self.gameObject ? new[] { self.gameObject, rb.gameObject } : new[] { self.gameObject };
        foreach (var g in targets)
            if (g.activeInHierarchy)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) Host.Send(mb, msg, arg, 1);
    }
}
