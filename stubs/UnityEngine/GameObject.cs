// Stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour (components, messages, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum SendMessageOptions { DontRequireReceiver = 1 }

public sealed class GameObject : Object
{
    internal static GameObject creating;
    internal readonly List<Component> components = new List<Component>();
    internal bool persistent, self = true;

    public GameObject(string name) : this(name, false) { }
    internal GameObject(string name, bool rect)
    {
        this.name = name;
        transform = (Transform)Attach(rect ? typeof(RectTransform) : typeof(Transform));
        Host.objects.Add(this);
    }

    public Transform transform { get; private set; }
    public GameObject gameObject => this;
    /// <summary>
    /// Any string can be set and compared as a tag in this stub, whereas Unity rejects a tag that
    /// is not defined in the project's tag list, both when setting it and in CompareTag.
    /// </summary>
    public string tag { get; set; } = "Untagged";
    public bool activeSelf => self;
    public bool activeInHierarchy
    {
        get
        {
            if (destroyed) return false;
            for (var t = transform; t != null; t = t.par) if (!t.gameObject.self) return false;
            return true;
        }
    }

    public void SetActive(bool value)
    {
        if (self == value) return;
        self = value;
        Host.Activate(this);
    }

    public bool CompareTag(string tag) => this.tag == tag;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type))
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform)) transform = transform.ToRect();
            return transform;
        }
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            foreach (var q in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                if (q != null && !q.IsAbstract && GetComponent(q) == null) AddComponent(q);
        var c = Attach(type);
        if (c is MonoBehaviour mb && Host.building == 0 && activeInHierarchy)
        {
            mb.awoken = true;
            Host.Send(mb, "Awake");
            Host.Sync(mb);
        }
        return c;
    }

    internal Component Attach(Type type)
    {
        var prev = creating;
        creating = this;
        Component c;
        try { c = (Component)Activator.CreateInstance(type, true); }
        finally { creating = prev; }
        c.go = this;
        if (type == typeof(RectTransform) || type == typeof(Transform)) components.Insert(0, c); else components.Add(c);
        Physics.Register(c);
        return c;
    }

    internal void Collect(List<GameObject> list)
    {
        list.Add(this);
        foreach (var c in transform.children.ToArray()) c.gameObject.Collect(list);
    }

    internal IEnumerable<Component> Tree(bool includeInactive)
    {
        foreach (var c in components.ToArray()) yield return c;
        foreach (var ch in transform.children.ToArray())
            if (includeInactive || ch.gameObject.self)
                foreach (var c in ch.gameObject.Tree(includeInactive)) yield return c;
    }

    public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
    public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
    /// <summary>
    /// Components on this object itself are returned even when it is inactive, whereas Unity, with
    /// includeInactive false, returns a component only from an active GameObject.
    /// </summary>
    public T GetComponentInChildren<T>(bool includeInactive = false) { foreach (var c in Tree(includeInactive)) if (c is T t) return t; return default; }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).OfType<T>().ToArray();
    public T GetComponentInParent<T>(bool includeInactive = false)
    {
        // includeInactive is ignored, so parents are searched whether they are active or not,
        // unlike Unity, which by default returns a component only from an active GameObject.
        for (var t = transform; t != null; t = t.par) foreach (var c in t.gameObject.components) if (c is T r) return r;
        return default;
    }

    /// <summary>
    /// The options argument is ignored in this stub, so a missing receiver is never reported,
    /// whereas Unity logs an error in that case unless DontRequireReceiver is given.
    /// </summary>
    public void SendMessage(string methodName, SendMessageOptions options) => Dispatch(methodName, null, 0);
    public void SendMessage(string methodName, object value, SendMessageOptions options) => Dispatch(methodName, value, 1);
    internal void Dispatch(string name, object value, int argc)
    {
        if (!activeInHierarchy) return;
        foreach (var c in components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) Host.Send(mb, name, value, argc);
    }

}

public class Component : Object
{
    internal GameObject go;
    public Component() { go = GameObject.creating; }
    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
    public bool CompareTag(string tag) => go.CompareTag(tag);
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
}

public class Behaviour : Component
{
    internal bool en = true;
    public bool enabled
    {
        get => en;
        set { if (en == value) return; en = value; if (this is MonoBehaviour mb) Host.Sync(mb); }
    }
    public bool isActiveAndEnabled => en && go != null && go.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, on, started, inLive, hasRoutines;
    Msg[] frames;
    internal Msg[] Frames => frames ?? (frames = Msg.Frame(GetType()));

    public static void print(object message) => Debug.Log(message);

    public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);
    public Coroutine StartCoroutine(string methodName)
    {
        var m = Msg.Find(GetType(), methodName, 0);
        if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.mi.ReturnType)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
        if (!gameObject.activeInHierarchy) return Run(null, methodName);
        return Run((IEnumerator)m.mi.Invoke(this, null), methodName);
    }

    Coroutine Run(IEnumerator routine, string method)
    {
        if (!gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            return null;
        }
        if (routine == null) return null;
        var c = new Coroutine { owner = this, root = routine, method = method };
        c.stack.Push(routine);
        hasRoutines = true;
        Host.routines.Add(c);
        Host.Step(c);
        return c;
    }

    void Stop(Func<Coroutine, bool> match) { foreach (var c in Host.routines) if (c.owner == this && match(c)) c.done = true; }
    public void StopAllCoroutines() { Stop(c => true); hasRoutines = false; }
}
