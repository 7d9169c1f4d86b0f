// Replacement for DOTween: the tweens the game calls, advanced by the engine's frame loop and
// reaching their end value at their duration.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public delegate void TweenCallback();

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        internal object target;
        float elapsed;
        readonly float duration;
        readonly Action<float> apply;
        TweenCallback onComplete;

        static Tween()
        {
            Engine.FrameEnd += dt => { foreach (var t in running.ToArray()) t.Advance(dt); };
        }

        internal Tween(object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            running.Add(this);
        }

        void Advance(float dt)
        {
            elapsed += dt;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            apply(t);
            if (t < 1) return;
            running.Remove(this);
            if (onComplete != null) onComplete();
        }

        /// <summary>
        /// The ease is ignored and tweens stay linear, unlike DOTween's eased curves.
        /// </summary>
        public Tween SetEase(Ease ease) { return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal static int Kill(object target) { return running.RemoveAll(t => t.target == target); }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this CanvasGroup group, float endValue, float duration)
        {
            float start = group.alpha;
            return new Tween(group, duration, t => group.alpha = Mathf.Lerp(start, endValue, t));
        }

        public static Tween DOLocalMove(this Transform transform, Vector3 endValue, float duration, bool snapping = false)
        {
            var start = transform.localPosition;
            return new Tween(transform, duration, t => transform.localPosition = Vector3.Lerp(start, endValue, t));
        }

        /// <summary>
        /// complete is ignored: killed tweens never reach their end value, unlike DOTween, which
        /// completes them first when it is true.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) { return Tween.Kill(target); }
    }
}
