// Stand-in for DOTween (DG.Tweening): tweens and sequences that run on the player loop's frame clock.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutBack, OutCirc }
    public enum RotateMode { Fast, LocalAxisAdd }

    public abstract class Tween
    {
        internal float delay, elapsed;
        internal bool playing = true, killed, completed, autoKill = true, started;
        internal Sequence owner;
        internal Action onComplete;
        internal Ease ease = Ease.Linear;

        internal abstract float Duration { get; }
        internal abstract void Begin();
        internal abstract void Apply(float t);

        public void Kill() { killed = true; DOTween.active.Remove(this); }
        public void Pause() { playing = false; }
        public void Restart()
        {
            if (killed) return;
            elapsed = 0; completed = false; playing = true;
            if (started) Apply(0);
            if (!DOTween.active.Contains(this) && owner == null) DOTween.active.Add(this);
            OnRestart();
        }
        internal virtual void OnRestart() { }

        /// Advances by dt; returns the time left over once complete.
        internal float Advance(float dt)
        {
            if (!started) { started = true; Begin(); }
            elapsed += dt;
            float active = elapsed - delay;
            if (active < 0) return -1;
            float t = Duration <= 0 ? 1 : Math.Min(1, active / Duration);
            Apply(Eval(t));
            if (t < 1) return -1;
            completed = true;
            onComplete?.Invoke();
            return active - Duration;
        }

        float Eval(float t)
        {
            switch (ease)
            {
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.OutBack: { const float c = 1.70158f; return 1 + (c + 1) * (float)Math.Pow(t - 1, 3) + c * (float)Math.Pow(t - 1, 2); }
                default: return t;
            }
        }
    }

    public class Tweener : Tween
    {
        internal float duration;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Func<Vector3, Vector3> target;
        internal Func<Vector3, float, Vector3> shake;
        internal bool from;
        internal Vector3 startValue, endValue;
        internal override float Duration { get { return duration; } }

        internal override void Begin()
        {
            var current = getter();
            if (shake != null) { startValue = endValue = current; return; }
            if (from) { startValue = target(current); endValue = current; }
            else { startValue = current; endValue = target(current); }
        }
        internal override void Apply(float t)
        {
            if (shake != null) { setter(t >= 1 ? startValue : shake(startValue, t)); return; }
            setter(startValue + (endValue - startValue) * t);
        }
    }

    public class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        int current;
        internal override float Duration { get { return items.Sum(i => i.delay + i.Duration); } }
        internal override void Begin() { }
        internal override void OnRestart()
        {
            current = 0;
            for (int i = items.Count - 1; i >= 0; i--) { items[i].elapsed = 0; items[i].completed = false; if (items[i].started) items[i].Apply(0); }
        }
        internal override void Apply(float t)
        {
            float target = t * Duration, spent = items.Take(current).Sum(i => i.delay + i.Duration);
            while (current < items.Count)
            {
                var item = items[current];
                float left = item.Advance(target - spent - item.elapsed);
                if (left < 0) break;
                spent += item.delay + item.Duration;
                current++;
            }
        }
        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            tween.owner = this;
            items.Add(tween);
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() { var s = new Sequence(); active.Add(s); return s; }

        public static void Tick(float dt)
        {
            foreach (var tween in active.ToList())
            {
                if (tween.killed || !tween.playing || tween.completed) continue;
                if (tween.Advance(dt) >= 0 && tween.autoKill) tween.Kill();
            }
        }

        /// <summary>
        /// This KillAll only empties the list and returns nothing, without marking tweens killed;
        /// DOTween's KillAll kills each tween and returns the number killed.
        /// </summary>
        public static void KillAll() { active.Clear(); }

        internal static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Func<Vector3, Vector3> target, float duration)
        {
            var t = new Tweener { getter = getter, setter = setter, target = target, duration = duration };
            active.Add(t);
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { t.autoKill = autoKill; return t; }
        /// As in DOTween, a second OnComplete replaces the first.
        public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
        public static Tweener From(this Tweener t) { t.from = true; return t; }

        public static Tweener DOScale(this Transform transform, float endValue, float duration)
        {
            return DOTween.To(() => transform.localScale, v => transform.localScale = v, _ => Vector3.one * endValue, duration);
        }
        public static Tweener DOShakeRotation(this Transform transform, float duration, Vector3 strength)
        {
            var t = DOTween.To(() => transform.localEulerAngles, v => transform.localEulerAngles = v, v => v, duration);
            // This shake is fixed: two sine cycles along strength that fade to zero and end on the
            // start value. DOTween's DOShakeRotation shakes in random directions, controlled by
            // vibrato and randomness.
            t.shake = (start, p) => start + strength * (float)Math.Sin(p * Math.PI * 4) * (1 - p);
            return t;
        }
        public static Tweener DOLocalRotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(() => transform.localEulerAngles, v => transform.localEulerAngles = v,
                v => mode == RotateMode.LocalAxisAdd ? v + endValue : endValue, duration);
        }
    }
}
