// Stand-in for DOTween (DG.Tweening): tweens that really run over scaled frame time, driven by one hidden persistent object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// A tween with no SetEase call eases Linear here, the enum default, unlike DOTween, whose
    /// default ease is OutQuad.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad }
    public enum RotateMode { LocalAxisAdd }

    public class Tween
    {
        internal float delay, duration, elapsed;
        internal bool started, done, hasTarget;
        internal Object target;
        internal Ease ease;
        internal Action begin, onPlay, onComplete;
        internal Action<float> apply;   // eased progress 0..1; 1 sets the end value exactly
    }

    /// <summary>
    /// A Sequence is never added to the running list. Insert only delays each tween, which then
    /// runs on its own, and callbacks set on the sequence itself never fire. DOTween, by contrast,
    /// plays inserted tweens as one timeline and calls the sequence's OnComplete at its end.
    /// </summary>
    public class Sequence : Tween
    {
        // The tween waits atPosition seconds (from now) before it starts.
        public Sequence Insert(float atPosition, Tween t) { if (t != null) t.delay = atPosition; return this; }
    }

    public class DOTweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenRunner runner;

        static DOTween() { Host.Resetting += () => { foreach (var t in tweens) t.done = true; tweens.Clear(); runner = null; }; }

        public static Sequence Sequence() { return new Sequence(); }

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float s = 0;
            return Add(null, duration, () => s = getter(), k => setter(k >= 1 ? endValue : s + (endValue - s) * k));
        }

        internal static Tween Add(Object target, float duration, Action begin, Action<float> apply)
        {
            var t = new Tween { target = target, hasTarget = !ReferenceEquals(target, null), duration = duration, begin = begin, apply = apply };
            tweens.Add(t);
            if (runner == null)
            {
                var go = new GameObject("[DOTween]") { hideFlags = HideFlags.HideInHierarchy };
                Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.done) continue;
                if (t.hasTarget && t.target == null) { t.done = true; tweens.Remove(t); continue; }
                t.elapsed += dt;
                if (!t.started)
                {
                    if (t.elapsed < t.delay) continue;
                    t.started = true;
                    if (t.begin != null) t.begin();
                    if (t.onPlay != null) t.onPlay();
                }
                float p = t.duration <= 0 ? 1 : Mathf.Clamp01((t.elapsed - t.delay) / t.duration);
                t.apply(p >= 1 ? 1 : t.ease == Ease.InQuad ? p * p : t.ease == Ease.OutQuad ? p * (2 - p) : p);
                if (p >= 1)
                {
                    t.done = true;
                    tweens.Remove(t);
                    if (t.onComplete != null) t.onComplete();
                }
            }
        }
    }

    public static class TweenExtensions
    {
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
        public static T OnPlay<T>(this T t, Action action) where T : Tween { t.onPlay = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        static Vector3 L(Vector3 a, Vector3 b, float k) { return k >= 1 ? b : a + (b - a) * k; }
        static float L(float a, float b, float k) { return k >= 1 ? b : a + (b - a) * k; }

        public static Tween DOMove(this Transform tr, Vector3 end, float duration)
        {
            Vector3 s = default(Vector3);
            return DOTween.Add(tr, duration, () => s = tr.position, k => tr.position = L(s, end, k));
        }

        public static Tween DOLocalMove(this Transform tr, Vector3 end, float duration)
        {
            Vector3 s = default(Vector3);
            return DOTween.Add(tr, duration, () => s = tr.localPosition, k => tr.localPosition = L(s, end, k));
        }

        public static Tween DOScale(this Transform tr, Vector3 end, float duration)
        {
            Vector3 s = default(Vector3);
            return DOTween.Add(tr, duration, () => s = tr.localScale, k => tr.localScale = L(s, end, k));
        }

        public static Tween DOScaleX(this Transform tr, float end, float duration)
        {
            float s = 0;
            return DOTween.Add(tr, duration, () => s = tr.localScale.x, k => { var v = tr.localScale; v.x = L(s, end, k); tr.localScale = v; });
        }

        // LocalAxisAdd adds the euler vector to the local rotation bit by bit (so concurrent tweens add up).
        public static Tween DORotate(this Transform tr, Vector3 end, float duration, RotateMode mode)
        {
            float added = 0;
            return DOTween.Add(tr, duration, null, k => { tr.localRotation = tr.localRotation * Quaternion.Euler(end * (k - added)); added = k; });
        }

        public static Tween DOFade(this Text text, float end, float duration)
        {
            float s = 0;
            return DOTween.Add(text, duration, () => s = text.color.a, k => { var c = text.color; c.a = L(s, end, k); text.color = c; });
        }

        public static Tween DOColor(this Image image, Color end, float duration)
        {
            Color s = default(Color);
            return DOTween.Add(image, duration, () => s = image.color,
                k => image.color = k >= 1 ? end : new Color(L(s.r, end.r, k), L(s.g, end.g, k), L(s.b, end.b, k), L(s.a, end.a, k)));
        }
    }
}
