// The game's two scenes, built in code as Unity's scene files would hold them: objects, components and wired fields.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public static partial class Scenes
{
    // Panels that `show` reports when they are open (filled while scene 1 is built).
    public static readonly List<GameObject> Panels = new List<GameObject>();

    public static void Register()
    {
        Host.RegisterScene(0, "Preloader", BuildPreloader);
        Host.RegisterScene(1, "MafiaCity", BuildCity);
    }

    // Scene 0: the persistent managers, then a short frame animation that loads the next scene.
    static void BuildPreloader()
    {
        Obj("EventSystem", null, typeof(EventSystem));
        Obj("DataManager", null, typeof(DataManager));
        Obj("LocalDataManager", null, typeof(LocalDataManager));
        Obj("SoundManager", null, typeof(SoundManager));
        Obj("MobileManager", null, typeof(MobileManager));
        Obj("TransitionManager", null, typeof(TransitionManager));
        Obj("WebManager", null, typeof(WebManager));
        Obj("ZenmerexGamesManager", null, typeof(ZenmerexGamesManager));
        var canvas = Obj("PreloaderCanvas", null, typeof(Canvas), typeof(CanvasScaler));
        var anim = Obj("PreloaderAnimation", canvas.transform, typeof(Image)).AddComponent<FramesAnimationUI>();
        anim.image = anim.GetComponent<Image>();
        anim.frames = new[] { Spr("Frame1"), Spr("Frame2"), Spr("Frame3"), Spr("Frame4") };
        anim.frameRate = 8;
        Obj("Preloader", canvas.transform).AddComponent<SimpleAnimationPreloader>().animationObject = anim;
    }

    // ---- helpers ----
    static GameObject Obj(string name, Transform parent, params Type[] comps)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var t in comps) go.AddComponent(t);
        return go;
    }

    static GameObject Obj(string name, Transform parent, Vector3 localPos)
    {
        var go = Obj(name, parent);
        go.transform.localPosition = localPos;
        return go;
    }

    static T Add<T>(string name, Transform parent) where T : Component { return Obj(name, parent).AddComponent<T>(); }

    // An inactive panel (UI object) that `show` lists while open.
    static GameObject Panel(string name, Transform parent, bool active = false)
    {
        var go = Obj(name, parent, typeof(Image));
        go.SetActive(active);
        Panels.Add(go);
        return go;
    }

    // A button whose clicks are wired in the scene (persistent listeners survive RemoveAllListeners).
    static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        var b = Obj(name, parent, typeof(Image)).AddComponent<Button>();
        foreach (var a in onClick) b.onClick.AddPersistentListener(a);
        return b;
    }

    // The URL button: its persistent call sends its object "OnClick", which ButtonSimpleUrl answers.
    static GameObject MoreGamesBtn(string name, Transform parent)
    {
        var b = Btn(name, parent);
        b.gameObject.AddComponent<ButtonSimpleUrl>().url = "https://example.com/more-games";
        b.onClick.AddPersistentListener(() => b.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver));
        return b.gameObject;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, Transform parent) { return Obj(name, parent).AddComponent<Image>(); }

    static IsPressedButton Hold(string name, Transform parent) { return Obj(name, parent, typeof(Image)).AddComponent<IsPressedButton>(); }

    static Toggle Tgl(string name, Transform parent) { return Obj(name, parent, typeof(Image)).AddComponent<Toggle>(); }

    static Sprite Spr(string name) { var s = Sprite.Create(name); return s; }

    static Material Mat(string name, Color c) { var m = new Material(name); m.color = c; return m; }

    static Texture Tex(string name) { return new Texture2D(name); }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        var b = go.AddComponent<BoxCollider>();
        b.center = center; b.size = size; b.isTrigger = trigger;
        return b;
    }

    static T[] Arr<T>(int n, Func<int, T> make) { var a = new T[n]; for (int i = 0; i < n; i++) a[i] = make(i); return a; }
}
