// Stand-in for the Unity engine: Object (Unity-style null), Instantiate, Destroy, DontDestroyOnLoad, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine;

public enum HideFlags { HideInHierarchy = 1 }

public class Object
{
    static int nextId;
    internal bool destroyed, doomed;
    internal int id = ++nextId;
    string nm = "";

    public virtual string name { get => nm; set => nm = value; }
    public HideFlags hideFlags { get; set; }
    public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";
    public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
    public override int GetHashCode() => id;

    static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);

    public static void Destroy(Object obj)
    {
        if (Dead(obj) || obj.doomed) return;
        obj.doomed = true;
        Host.toDestroy.Add(obj);
    }

    public static void DestroyImmediate(Object obj) { DestroyNow(obj, true); Host.Compact(); }

    public static void DontDestroyOnLoad(Object target)
    {
        var go = target as GameObject ?? (target as Component)?.gameObject;
        if (go != null) go.transform.root.gameObject.persistent = true;
    }

    internal static void DestroyNow(Object o, bool messages)
    {
        if (Dead(o)) return;
        if (o is GameObject g) DestroyTree(g, messages);
        else if (o is Component c) DestroyComponent(c, messages);
        else o.destroyed = true;
    }

    static void DestroyTree(GameObject root, bool messages)
    {
        var list = new List<GameObject>();
        root.Collect(list);
        if (messages)
        {
            foreach (var g in list)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.on) { mb.on = false; Host.Send(mb, "OnDisable"); }
            foreach (var g in list)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Host.Send(mb, "OnDestroy");
        }
        root.transform.par?.children.Remove(root.transform);
        foreach (var g in list)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
        }
        Host.dirty = true;
    }

    static void DestroyComponent(Component c, bool messages)
    {
        if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
        if (messages && c is MonoBehaviour mb)
        {
            if (mb.on) { mb.on = false; Host.Send(mb, "OnDisable"); }
            if (mb.awoken) Host.Send(mb, "OnDestroy");
        }
        c.gameObject?.components.Remove(c);
        c.destroyed = true;
    }

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    /// <summary>
    /// Searches only the components of active objects, so asking for GameObject or a
    /// ScriptableObject type gives an empty array here, while Unity also returns such loaded
    /// objects.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object => Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

    // ---- Instantiate ----

    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

    static Object Clone(Object original)
    {
        if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        var srcGo = original as GameObject ?? (original as Component)?.gameObject;
        if (srcGo == null)
        {
            Object copy = original is Material m ? new Material(m) : (Object)CopyObject(original, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
            copy.name = original.name + "(Clone)";
            return copy;
        }
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        var pairs = new List<KeyValuePair<Component, Component>>();
        Host.building++;
        GameObject root;
        try
        {
            root = CloneTree(srcGo, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            root.name = srcGo.name + "(Clone)";
            root.transform.lp = srcGo.transform.position; root.transform.lr = srcGo.transform.rotation;
        }
        finally { Host.building--; }
        Host.Activate(root);
        return original is Component ? map[original] : root;
    }

    static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
    {
        var g = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag };
        g.self = src.self;
        map[src] = g;
        var st = src.transform; var dt = g.transform;
        map[st] = dt;
        dt.lp = st.lp; dt.lr = st.lr; dt.ls = st.ls;
        if (st is RectTransform sr && dt is RectTransform dr) { dr.sizeDelta = sr.sizeDelta; dr.pivot = sr.pivot; }
        foreach (var c in src.components.ToArray())
        {
            if (c is Transform) continue;
            var n = g.Attach(c.GetType());
            map[c] = n;
            pairs.Add(new KeyValuePair<Component, Component>(c, n));
        }
        foreach (var ch in st.children.ToArray())
        {
            var cg = CloneTree(ch.gameObject, map, pairs);
            cg.transform.par = dt; dt.children.Add(cg.transform);
        }
        return g;
    }

    static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform), typeof(GameObject) };
    static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

    static Object CopyObject(Object src, Dictionary<Object, Object> map)
    {
        var o = (Object)memberwise.Invoke(src, null);
        o.id = ++nextId; o.doomed = false;
        CopyFields(src, o, map);
        if (o is ScriptableObject) Host.Send(o, "OnEnable");
        return o;
    }

    static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
    {
        // Copies every instance field not marked NonSerialized, private ones included; Unity's
        // Instantiate carries over only serialized fields (public or [SerializeField]) and leaves
        // the rest at their defaults.
        for (var t = src.GetType(); t != null && t != typeof(object) && !engineBases.Contains(t); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsNotSerialized) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
    }

    static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
    {
        switch (v)
        {
            case null: return null;
            case Object o: return map.TryGetValue(o, out var m) ? m : o;
            case UnityEventBase e: return e.CloneFor(map);
            case string _: return v;
            case Array a:
                // Unity does not serialize multidimensional arrays at all; here they are
                // shallow-copied into the clone.
                if (a.Rank != 1) return a.Clone();
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return r;
        }
        var t = v.GetType();
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var l = (IList)Activator.CreateInstance(t);
            foreach (var x in (IList)v) l.Add(CopyValue(x, map, depth));
            return l;
        }
        if (!t.IsValueType && depth < 8 && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
        {
            var n = memberwise.Invoke(v, null);
            CopyFields(v, n, map, depth + 1);
            return n;
        }
        return v;
    }
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    public static ScriptableObject CreateInstance(Type type)
    {
        var o = (ScriptableObject)Activator.CreateInstance(type, true);
        Host.Send(o, "Awake"); Host.Send(o, "OnEnable");
        return o;
    }
}

public class TextAsset : Object
{
    public TextAsset(string text) { this.text = text; }
    public string text { get; internal set; } = "";
    public override string ToString() => text;
}
