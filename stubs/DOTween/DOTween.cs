// Stand-in for DOTween (not DOTween itself): plain linear tweens stepped by the engine stand-in's frame
// loop, with only the members the game calls. A tween whose target is destroyed dies.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal bool unscaled, dead;
        internal TweenCallback onUpdate, onComplete;
        double elapsed;

        /// <summary>Puts the tween at time t (0 to duration) of its loop.</summary>
        internal abstract void Goto(float t);

        internal abstract bool TargetGone { get; }

        public void Kill() { dead = true; }

        internal void Step(float delta)
        {
            elapsed += delta;
            bool done = loops > 0 && elapsed >= duration * loops;
            Goto(done || duration <= 0 ? duration : (float)(elapsed % duration));
            onUpdate?.Invoke();
            if (done)
            {
                dead = true;
                onComplete?.Invoke();
            }
        }
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Action<float>> startup;
        Action<float> apply;

        /// <summary>startup reads the start value on the first step and gives the setter for a progress of 0 to 1.</summary>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            DOTween.tweens.Add(this);
        }

        internal override void Goto(float t)
        {
            apply = apply ?? startup();
            apply(duration > 0 ? t / duration : 1);
        }

        internal override bool TargetGone { get { return !(target is null) && target == null; } }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        public Sequence Append(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            parts.Add(tween);
            duration += tween.duration;
            return this;
        }

        internal override void Goto(float t)
        {
            float start = 0;
            foreach (var part in parts)
            {
                if (t >= start)
                    part.Goto(Math.Min(t - start, part.duration));
                start += part.duration;
            }
        }

        internal override bool TargetGone { get { return parts.Any(p => p.TargetGone); } }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                int from = getter();
                return p => setter((int)Math.Round(from + (endValue - from) * p));
            });
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            tweens.Add(sequence);
            return sequence;
        }

        internal static void Step(float delta, float unscaledDelta)
        {
            foreach (var tween in tweens.ToArray())
            {
                tween.dead |= tween.TargetGone;
                if (!tween.dead)
                    tween.Step(tween.unscaled ? unscaledDelta : delta);
            }
            tweens.RemoveAll(t => t.dead);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.alpha;
                return p => target.alpha = from + (endValue - from) * p;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.localScale;
                return p => target.localScale = from + (endValue - from) * p;
            });
        }

        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.localPosition;
                return p => target.localPosition = from + (endValue - from) * p
                    + new Vector3(0, jumpPower * Math.Abs((float)Math.Sin(Math.PI * numJumps * p)), 0);
            });
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return new Tweener(target, duration, () =>
            {
                var from = target.localScale;
                return p => target.localScale = from + punch * ((1 - p) * (float)Math.Sin(Math.PI * vibrato * p));
            });
        }
    }
}
