// Stand-in for the Unity engine: the frame loop, message dispatch, life cycle, coroutines and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

// A message method found by name on a script class (most derived declaration wins).
internal sealed class Msg
{
    public MethodInfo mi; public int pc; public Type pt;
    static readonly Dictionary<(Type, string, int), Msg> cache = new Dictionary<(Type, string, int), Msg>();
    static readonly Dictionary<Type, Msg[]> frames = new Dictionary<Type, Msg[]>();
    internal static readonly string[] FrameNames = { "Update", "FixedUpdate", "LateUpdate", "OnGUI" };

    public static Msg Find(Type t, string name, int argc)
    {
        if (cache.TryGetValue((t, name, argc), out var r)) return r;
        for (var x = t; x != null && x != typeof(Object); x = x.BaseType)
        {
            MethodInfo z = null, o = null;
            foreach (var m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name || m.IsGenericMethodDefinition) continue;
                int n = m.GetParameters().Length;
                if (n == 0) z = m; else if (n == 1) o = m;
            }
            var pick = argc == 1 ? (o ?? z) : z;
            if (pick != null) { var ps = pick.GetParameters(); r = new Msg { mi = pick, pc = ps.Length, pt = ps.Length > 0 ? ps[0].ParameterType : null }; }
            if (z != null || o != null) break;
        }
        cache[(t, name, argc)] = r;
        return r;
    }

    public static Msg[] Frame(Type t)
    {
        if (!frames.TryGetValue(t, out var r)) frames[t] = r = FrameNames.Select(n => Find(t, n, 0)).ToArray();
        return r;
    }
}

public static class Host
{
    public static float FrameTime = 0.02f;
    public static bool Echo = true;
    public static event Action Resetting;
    public static int ExceptionCount { get; internal set; }
    public static bool HasQuit { get; internal set; }
    public static List<string> Log { get; } = new List<string>();
    public static IEnumerable<GameObject> AllObjects => objects.Where(g => !g.destroyed).ToArray();

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
    internal static readonly List<Coroutine> routines = new List<Coroutine>();
    internal static readonly List<Object> toDestroy = new List<Object>();
    internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
    internal static readonly SortedDictionary<int, KeyValuePair<string, Action>> scenes = new SortedDictionary<int, KeyValuePair<string, Action>>();
    internal static Scene active = new Scene(-1, "");
    internal static int building, frameDepth, pendingLoad = -1;
    internal static bool dirty;

    public static void RegisterScene(int index, string name, Action build) => scenes[index] = new KeyValuePair<string, Action>(name, build);
    public static void RegisterAsset(string name, Object asset) => assets[name] = asset;

    public static void Frame()
    {
        frameDepth++;
        try
        {
            Time.BeginFrame(); Input.BeginFrame(); GUI.BeginFrame();
            RunStarts();
            // FixedUpdate and the physics step run at most once per frame, and not at all when the
            // scaled delta is zero; Unity runs them on a fixed timestep, zero or more times per
            // frame.
            if (Time.deltaTime > 0) { Each(1); Physics.Step(); }
            RunStarts();
            Each(0);
            RunRoutines();
            Each(2);
            // OnGUI gets one call per frame here; Unity calls it once for each GUI event, such as
            // layout and repaint.
            Each(3);
            EndOfFrame();
            GUI.EndFrame();
            live.RemoveAll(m => { if (m.on && !m.destroyed) return false; m.inLive = false; return true; });
            Compact();
        }
        finally { frameDepth--; }
    }

    public static void Wait(float seconds)
    {
        int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
        for (int i = 0; i < n && !HasQuit; i++) Frame();
    }

    public static void SetAxis(string axis, float value) => Input.axes[axis] = value;
    public static void PressKey(KeyCode key) => Input.pressed.Add(key);
    public static void HoldKey(KeyCode key, bool hold) { if (hold) { PressKey(key); Input.held.Add(key); } else Input.held.Remove(key); }

    public static GameObject Find(string name)
    {
        foreach (var g in objects) if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
        return null;
    }

    static bool UIBlocked => EventSystems.EventSystem.current != null && !EventSystems.EventSystem.current.isActiveAndEnabled;

    public static bool Click(string name)
    {
        var go = Find(name);
        if (go != null)
        {
            var b = go.GetComponent<UI.Button>();
            if (b != null)
            {
                if (UIBlocked || !b.IsInteractable()) return false;
                Guard(() => b.onClick.Invoke());
                return true;
            }
            var t = go.GetComponent<UI.Toggle>();
            if (t != null)
            {
                if (UIBlocked || !t.IsInteractable()) return false;
                Guard(() => t.isOn = !t.isOn);
                return true;
            }
        }
        if (GUI.lastLabels.Contains(name)) { GUI.clicks.Add(name); return true; }
        return false;
    }

    static EventSystems.PointerEventData Pointer() => new EventSystems.PointerEventData(EventSystems.EventSystem.current) { position = new Vector2(Screen.width / 2f, Screen.height / 2f) };

    // Sends to the handlers on the object, or on its nearest parent that has one (as the event system bubbles).
    static void Execute<T>(GameObject go, Action<T> f)
    {
        for (var tr = go.transform; tr != null; tr = tr.parent)
        {
            var hs = tr.gameObject.components.ToArray().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToArray();
            if (hs.Length == 0) continue;
            foreach (var h in hs) Guard(() => f(h));
            return;
        }
    }

    static EventSystems.PointerEventData held;
    public static bool PointerDown(string name)
    {
        var go = Find(name); if (go == null) return false;
        held = Pointer();
        Execute<EventSystems.IPointerDownHandler>(go, h => h.OnPointerDown(held));
        return true;
    }

    public static bool PointerUp(string name)
    {
        var go = Find(name); if (go == null) return false;
        var d = held ?? Pointer(); held = null;
        Execute<EventSystems.IPointerUpHandler>(go, h => h.OnPointerUp(d));
        return true;
    }

    public static bool Drag(string name, float dx, float dy)
    {
        var go = Find(name); if (go == null) return false;
        var d = Pointer();
        Execute<EventSystems.IBeginDragHandler>(go, h => h.OnBeginDrag(d));
        var step = new Vector2(dx / 5f, dy / 5f);
        for (int i = 0; i < 5; i++)
        {
            d.position += step;
            if (go) Execute<EventSystems.IDragHandler>(go, h => h.OnDrag(d));
            Frame();
        }
        if (go) Execute<EventSystems.IEndDragHandler>(go, h => h.OnEndDrag(d));
        return true;
    }

    public static bool Slide(string name, float value)
    {
        var s = Find(name)?.GetComponent<UI.Slider>();
        if (s == null) return false;
        Guard(() => s.value = value);
        return true;
    }

    public static bool RunContextMenu(string objectName, string item)
    {
        foreach (var g in objects.ToArray())
        {
            if (g.destroyed || g.name != objectName) continue;
            foreach (var c in g.components.ToArray())
                for (var t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.GetParameters().Length == 0 && m.GetCustomAttributes<ContextMenu>().Any(a => a.menuItem == item))
                        {
                            Guard(() => { try { m.Invoke(m.IsStatic ? null : c, null); } catch (TargetInvocationException e) { throw e.InnerException ?? e; } });
                            return true;
                        }
        }
        return false;
    }

    public static string GuiLabelsLastFrame(string separator = ", ") => string.Join(separator, GUI.lastLabels);

    public static void Reset()
    {
        Resetting?.Invoke();
        foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
        objects.Clear(); live.Clear(); routines.Clear(); toDestroy.Clear(); assets.Clear();
        Physics.Reset(); Input.Reset(); GUI.Reset(); Time.Reset();
        Log.Clear(); ExceptionCount = 0; HasQuit = false; pendingLoad = -1; building = 0; held = null;
        active = new Scene(-1, "");
        EventSystems.EventSystem.current = null;
    }

    internal static void Guard(Action a)
    {
        try { a(); } catch (Exception e) { Debug.LogException(e); }
    }

    // ---- life cycle ----

    internal static bool Send(Object target, string name, object arg = null, int argc = 0)
    {
        var m = Msg.Find(target.GetType(), name, argc);
        if (m == null) return false;
        Invoke(target, m, arg);
        return true;
    }

    internal static void Invoke(Object target, Msg m, object arg)
    {
        if (m.pc == 1 && arg != null && !m.pt.IsInstanceOfType(arg)) return;
        try
        {
            var r = m.mi.Invoke(target, m.pc == 0 ? null : new[] { arg });
            // Any message that returns an IEnumerator becomes a coroutine; Unity allows this only
            // for some messages, such as Start and the collision and trigger ones.
            if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
        }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
    }

    internal static void Sync(MonoBehaviour mb)
    {
        if (mb.destroyed || building > 0) return;
        bool act = mb.gameObject.activeInHierarchy;
        if (!act && mb.hasRoutines) mb.StopAllCoroutines();
        bool want = mb.awoken && mb.en && act;
        if (want == mb.on) return;
        mb.on = want;
        if (want) { if (!mb.inLive) { mb.inLive = true; live.Add(mb); } Send(mb, "OnEnable"); }
        else Send(mb, "OnDisable");
    }

    internal static void Awaken(IList<GameObject> list)
    {
        foreach (var g in list)
            for (int i = 0; i < g.components.Count; i++)
            {
                if (g.destroyed || !g.activeInHierarchy) break;
                if (g.components[i] is MonoBehaviour mb && !mb.awoken && !mb.destroyed) { mb.awoken = true; Send(mb, "Awake"); }
            }
    }

    static void SyncAll(IList<GameObject> list)
    {
        foreach (var g in list)
            for (int i = 0; i < g.components.Count; i++)
                if (!g.destroyed && g.components[i] is MonoBehaviour mb) Sync(mb);
    }

    // Brings the messages of a subtree up to date after it was activated, deactivated, moved or created:
    // Awake for every script that is now active for the first time, then OnEnable/OnDisable where the state changed.
    internal static void Activate(GameObject go)
    {
        if (building > 0 || go.destroyed) return;
        var list = new List<GameObject>();
        go.Collect(list);
        Awaken(list);
        SyncAll(list);
    }

    static void RunStarts()
    {
        for (int i = 0; i < live.Count; i++)
        {
            var mb = live[i];
            if (mb.on && !mb.started && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
        }
    }

    static void Each(int k)
    {
        int n = live.Count;
        for (int i = 0; i < n; i++)
        {
            var mb = live[i];
            if (!mb.on || !mb.started || mb.destroyed) continue;
            var m = mb.Frames[k];
            if (m != null) Invoke(mb, m, null);
        }
    }

    internal static void Compact()
    {
        if (!dirty) return;
        dirty = false;
        objects.RemoveAll(g => g.destroyed);
    }

    // ---- coroutines ----

    internal static void Step(Coroutine c)
    {
        while (!c.done)
        {
            var top = c.stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); c.done = true; break; }
            if (c.done) break;
            if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
            var y = top.Current;
            c.frame = Time.frameCount; c.until = -1; c.waitFor = null;
            if (y is IEnumerator ie) { c.stack.Push(ie); continue; }
            if (y is WaitForSeconds w) c.until = Time.t + w.seconds;
            else if (y is Coroutine co) c.waitFor = co;
            break;
        }
    }

    static void RunRoutines()
    {
        foreach (var c in routines.ToArray())
        {
            if (c.done) continue;
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
            if (c.frame >= Time.frameCount) continue;
            if (c.until >= 0 && Time.t < c.until - 1e-5) continue;
            if (c.waitFor != null && !c.waitFor.done) continue;
            Step(c);
        }
        routines.RemoveAll(c => c.done);
    }

    // ---- end of frame, scenes ----

    static void EndOfFrame()
    {
        while (toDestroy.Count > 0)
        {
            var arr = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (var o in arr) Object.DestroyNow(o, true);
        }
        if (pendingLoad >= 0) { int s = pendingLoad; pendingLoad = -1; Load(s); }
    }

    internal static int SceneIndex(string name)
    {
        foreach (var kv in scenes) if (kv.Value.Key == name) return kv.Key;
        return -1;
    }

    internal static void RequestLoad(int index, string label)
    {
        if (!scenes.ContainsKey(index)) { Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings"); return; }
        if (frameDepth > 0 || building > 0) pendingLoad = index; else Load(index);
    }

    static void Load(int index)
    {
        foreach (var g in objects.ToArray())
            if (!g.destroyed && g.transform.parent == null && !g.persistent) Object.DestroyNow(g, true);
        Compact();
        toDestroy.RemoveAll(o => o.destroyed);
        var s = scenes[index];
        active = new Scene(index, s.Key);
        building++;
        try { s.Value?.Invoke(); }
        catch (Exception e) { Debug.LogException(e); }
        finally { building--; }
        var all = objects.ToArray();
        Awaken(all);
        SyncAll(all);
    }

    internal static void Quit()
    {
        foreach (var g in objects.ToArray())
            if (!g.destroyed && g.activeInHierarchy)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) Send(mb, "OnApplicationQuit");
        // Only OnApplicationQuit is sent, and the objects stay alive; on quit Unity also disables
        // and destroys them, sending OnDisable and OnDestroy.
        HasQuit = true;
    }
}

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner; internal IEnumerator root; internal string method;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal bool done; internal int frame; internal double until = -1; internal Coroutine waitFor;
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}


public static class Time
{
    internal static double t;
    static float dt = 0.02f, udt = 0.02f, scale = 1;
    public static float deltaTime => dt;
    public static float unscaledDeltaTime => udt;
    public static float time => (float)t;
    public static int frameCount { get; private set; }
    public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
    /// <summary>
    /// Each frame lasts exactly Host.FrameTime, scaled by timeScale; Unity measures the real
    /// elapsed time.
    /// </summary>
    internal static void BeginFrame() { udt = Host.FrameTime; dt = udt * scale; t += dt; frameCount++; }
    internal static void Reset() { t = 0; scale = 1; dt = udt = Host.FrameTime; frameCount = 0; }
}

public static class Input
{
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
    static HashSet<KeyCode> down = new HashSet<KeyCode>();
    /// <summary>
    /// An unknown axis gives 0, and the value the host set comes back at once; Unity throws for an
    /// axis that is not set up and smooths key-driven axes.
    /// </summary>
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
    // A key the host pressed is held, and freshly down, for that one frame (even right after a press in the frame before);
    // a key the host holds stays held until it lets it go.
    public static bool GetKey(KeyCode key) => down.Contains(key) || held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    internal static void BeginFrame() { down = new HashSet<KeyCode>(pressed); pressed.Clear(); }
    internal static void Reset() { axes.Clear(); pressed.Clear(); held.Clear(); down.Clear(); }
}

public enum KeyCode
{
    Escape = 27, Space = 32
}
