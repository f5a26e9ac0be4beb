// Stand-in for DOTween (DG.Tweening), the tween library the Unity scripts use: a small tween engine driven by the runner's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease { Unset, OutQuad, OutSine, OutExpo }
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal float duration;
        internal double elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.Unset;
        internal bool started, paused, killed;

        protected Tween() { TweenManager.Add(this); }

        internal abstract void Begin();
        internal abstract void Apply(float time, int loopIndex);
        internal virtual void Rewind() { }

        internal void Step(float dt)
        {
            if (!started) { started = true; Begin(); }
            else elapsed += dt;
            while (!killed)
            {
                if (elapsed + 1e-5 < duration) { Apply((float)elapsed, loopsDone); return; }
                Apply(duration, loopsDone);
                if (killed) return;
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops) { killed = true; return; }
                elapsed = Math.Max(0.0, elapsed - duration);
                Rewind();
                if (duration <= 0f) { elapsed = 0.0; return; }
            }
        }

        internal void GotoEnd()
        {
            if (killed) return;
            if (!started) { started = true; Begin(); }
            Apply(duration, loops < 0 ? loopsDone : loops - 1);
            killed = true;
        }

        internal static float Evaluate(Ease e, float t)
        {
            switch (e)
            {
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                default: return t * (2f - t);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Action begin;
        internal Action<float, bool> apply;

        internal override void Begin() => begin?.Invoke();

        internal override void Apply(float time, int loopIndex)
        {
            float f = duration > 0f ? Math.Min(time / duration, 1f) : 1f;
            if (loopType == LoopType.Yoyo && (loopIndex & 1) == 1) f = 1f - f;
            apply(f >= 1f ? 1f : Evaluate(ease, f), f >= 1f);
        }
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        T start, end;

        internal TweenerCore(Func<T> get, Action<T> set, T to, float dur, Func<T, T, float, T> lerp, bool endIsStart = false)
        {
            duration = dur;
            end = to;
            begin = () => { start = get(); if (endIsStart) end = start; };
            apply = (f, atEnd) => set(atEnd ? end : f <= 0f ? start : lerp(start, end, f));
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float pos, TweenCallback cb)> callbacks = new List<(float, TweenCallback)>();
        int next;

        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback cb) { callbacks.Add((duration, cb)); return this; }

        internal override void Begin() { }
        internal override void Rewind() { next = 0; }

        internal override void Apply(float time, int loopIndex)
        {
            while (!killed && next < callbacks.Count && callbacks[next].pos <= time)
                callbacks[next++].cb?.Invoke();
        }
    }

    public static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t) => tweens.Add(t);

        public static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
                if (!t.killed && !t.paused)
                {
                    try { t.Step(dt); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            tweens.RemoveAll(t => t.killed);
        }

        public static void Reset()
        {
            foreach (var t in tweens) t.killed = true;
            tweens.Clear();
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        internal static Tweener To(Func<float> get, Action<float> set, float to, float dur) =>
            new TweenerCore<float>(get, set, to, dur, (a, b, f) => a + (b - a) * f);
        internal static Tweener To(Func<Vector2> get, Action<Vector2> set, Vector2 to, float dur) =>
            new TweenerCore<Vector2>(get, set, to, dur, (a, b, f) => a + (b - a) * f);
        internal static Tweener To(Func<Vector3> get, Action<Vector3> set, Vector3 to, float dur) =>
            new TweenerCore<Vector3>(get, set, to, dur, (a, b, f) => Vector3.LerpUnclamped(a, b, f));
        internal static Tweener To(Func<Quaternion> get, Action<Quaternion> set, Quaternion to, float dur) =>
            new TweenerCore<Quaternion>(get, set, to, dur, (a, b, f) => Quaternion.SlerpUnclamped(a, b, f));
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback cb) =>
            DOTween.Sequence().AppendInterval(delay).AppendCallback(cb);

        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onUpdate)
        {
            float v = from;
            return DOTween.To(() => v, x => { v = x; onUpdate(x); }, to, duration);
        }

        public static Tweener Int(int from, int to, float duration, TweenCallback<int> onUpdate) =>
            Float(from, to, duration, x => onUpdate((int)Math.Round(x)));
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 to, float dur) =>
            DOTween.To(() => t.localScale, v => t.localScale = v, to, dur);

        public static Tweener DOScale(this Transform t, float to, float dur) => t.DOScale(new Vector3(to, to, to), dur);

        public static Tweener DOMoveX(this Transform t, float to, float dur) =>
            DOTween.To(() => t.position.x, x => { var p = t.position; t.position = new Vector3(x, p.y, p.z); }, to, dur);

        public static Tweener DOMoveY(this Transform t, float to, float dur) =>
            DOTween.To(() => t.position.y, y => { var p = t.position; t.position = new Vector3(p.x, y, p.z); }, to, dur);

        public static Tweener DOMoveZ(this Transform t, float to, float dur) =>
            DOTween.To(() => t.position.z, z => { var p = t.position; t.position = new Vector3(p.x, p.y, z); }, to, dur);

        public static Tweener DORotateQuaternion(this Transform t, Quaternion to, float dur) =>
            DOTween.To(() => t.rotation, q => t.rotation = q, to, dur);

        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float dur, int vibrato = 10, float elasticity = 1f) =>
            new TweenerCore<Vector3>(() => t.localScale, v => t.localScale = v, Vector3.zero, dur, (s, e, f) =>
                s + punch * ((1f - f) * (float)Math.Sin(f * Math.PI * Math.Max(1, vibrato))), true);

        public static Tweener DOShakeScale(this Transform t, float dur, float strength = 1f, int vibrato = 10, float randomness = 90f) =>
            new TweenerCore<Vector3>(() => t.localScale, v => t.localScale = v, Vector3.zero, dur, (s, e, f) =>
            {
                double w = f * Math.PI * 2 * Math.Max(1, vibrato);
                float k = strength * (1f - f);
                return new Vector3(s.x + k * (float)Math.Sin(w), s.y + k * (float)Math.Sin(w * 1.3 + 1), s.z + k * (float)Math.Sin(w * 0.7 + 2));
            }, true);

        public static Tweener DOAnchorPosX(this RectTransform t, float to, float dur) =>
            DOTween.To(() => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), to, dur);

        public static Tweener DOFade(this AudioSource a, float to, float dur) =>
            DOTween.To(() => a.volume, v => a.volume = v, to, dur);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 to, float dur, bool snapping = false) =>
            DOTween.To(() => t.anchoredPosition,
                v => t.anchoredPosition = snapping ? new Vector2((float)Math.Round(v.x), (float)Math.Round(v.y)) : v, to, dur);

        public static Tweener DOFade(this UnityEngine.UI.Image img, float to, float dur) =>
            DOTween.To(() => img.color.a, a => { var c = img.color; img.color = new Color(c.r, c.g, c.b, a); }, to, dur);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease e) where T : Tween { t.ease = e; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType type = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = type;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null) return;
            if (complete) t.GotoEnd();
            t.killed = true;
        }

        public static void Complete(this Tween t) => t?.GotoEnd();
        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.paused = true; return t; }
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.paused = false; return t; }
        public static bool IsActive(this Tween t) => t != null && !t.killed;
        public static bool IsPlaying(this Tween t) => t != null && !t.killed && !t.paused;
    }
}
