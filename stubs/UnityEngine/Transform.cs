// Stand-in for the Unity engine: Transform with a real parent chain, and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal Vector3 lp, ls = Vector3.one;
    internal Quaternion lr = Quaternion.identity;
    internal Transform par;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = value; }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 position { get => par == null ? lp : par.TransformPoint(lp); set => lp = par == null ? value : par.InverseTransformPoint(value); }
    public Quaternion rotation { get => par == null ? lr : par.rotation * lr; set => lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
    /// <summary>
    /// Multiplies the scales component by component up the parent chain and ignores any parent
    /// rotation. Unity reads lossyScale from the world matrix, so with rotated, non-uniformly
    /// scaled parents it gives different values.
    /// </summary>
    public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;
    public Transform parent { get => par; set => SetParent(value, true); }
    public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (ReferenceEquals(p, par)) return;
        for (var x = p; x != null; x = x.par) if (ReferenceEquals(x, this)) return;
        Vector3 wp = position, wsc = lossyScale; Quaternion wr = rotation;
        par?.children.Remove(this);
        par = p;
        p?.children.Add(this);
        if (worldPositionStays)
        {
            position = wp; rotation = wr;
            ls = par == null ? wsc : Div(wsc, par.lossyScale);
        }
        Host.Activate(gameObject);
    }

    public Transform Find(string n)
    {
        var t = this;
        foreach (var part in n.Split('/'))
        {
            Transform hit = null;
            foreach (var c in t.children) if (c.name == part) { hit = c; break; }
            if (hit == null) return null;
            t = hit;
        }
        return t;
    }

    public Vector3 TransformPoint(Vector3 p) { var r = lp + lr * Vector3.Scale(ls, p); return par == null ? r : par.TransformPoint(r); }
    public Vector3 InverseTransformPoint(Vector3 p) { var l = par == null ? p : par.InverseTransformPoint(p); return Div(Quaternion.Inverse(lr) * (l - lp), ls); }

    public void Rotate(Vector3 axis, float angle) => lr = lr * Quaternion.AngleAxis(angle, axis);
    public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
    public void LookAt(Vector3 worldPosition, Vector3 worldUp)
    {
        var d = worldPosition - position;
        if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
    }

    static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

    // Swaps this Transform for a RectTransform with the same place in the hierarchy (AddComponent<RectTransform>).
    internal RectTransform ToRect()
    {
        var g = gameObject;
        GameObject.creating = g;
        var r = new RectTransform { go = g, lp = lp, lr = lr, ls = ls, par = par };
        GameObject.creating = null;
        r.children.AddRange(children);
        foreach (var c in children) c.par = r;
        if (par != null) par.children[par.children.IndexOf(this)] = r;
        g.components[g.components.IndexOf(this)] = r;
        destroyed = true;
        return r;
    }
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    /// <summary>
    /// Built from sizeDelta and pivot only. Unity's rect also adds the span between the anchors, so
    /// the two agree only while the anchors coincide.
    /// </summary>
    public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
}
