// Stand-in for DOTween (DG.Tweening), not served here: a small working replacement. Tweens
// interpolate over the engine stand-in's frame clock (OutQuad unless SetEase says Linear) and call
// onComplete at the end; DOKill stops a target's tweens without completing them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        OutQuad,
        Linear
    }

    public class Tween
    {
        public TweenCallback onComplete;
        internal object target;
        internal Action<float> apply;
        internal float duration;
        internal double elapsed;
        internal Ease ease;
    }

    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();

        public static Tween ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            var from = getter();
            return To(null, f => setter(new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * f)), duration);
        }

        internal static Tween To(object target, Action<float> apply, float duration)
        {
            var tween = new Tween { target = target, apply = apply, duration = duration };
            _tweens.Add(tween);
            return tween;
        }

        internal static void Kill(object target) => _tweens.RemoveAll(t => ReferenceEquals(t.target, target));
        internal static void KillAll() => _tweens.Clear();

        internal static void Step(float deltaTime)
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!_tweens.Contains(tween))
                    continue;
                tween.elapsed += deltaTime;
                var f = tween.duration > 0 ? (float)Math.Min(tween.elapsed / tween.duration, 1) : 1;
                Engine.Guard(() => tween.apply(tween.ease == Ease.Linear ? f : 1 - (1 - f) * (1 - f)));
                if (f < 1)
                    continue;
                _tweens.Remove(tween);
                Engine.Guard(() => tween.onComplete?.Invoke());
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform t, Vector3 endValue, float duration)
        {
            var from = t.position;
            return DOTween.To(t, f => t.position = from + (endValue - from) * f, duration);
        }

        public static Tween DOMoveY(this Transform t, float endValue, float duration)
        {
            var from = t.position;
            return DOTween.To(t, f => t.position = new Vector3(t.position.x, from.y + (endValue - from.y) * f, t.position.z), duration);
        }

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
        {
            var from = t.localScale;
            return DOTween.To(t, f => t.localScale = from + (endValue - from) * f, duration);
        }

        public static Tween DOScaleX(this Transform t, float endValue, float duration)
        {
            var from = t.localScale.x;
            return DOTween.To(t, f => t.localScale = new Vector3(from + (endValue - from) * f, t.localScale.y, t.localScale.z), duration);
        }

        public static Tween DOColor(this Image image, Color endValue, float duration)
        {
            var from = image.color;
            return DOTween.To(image, f => image.color = new Color(
                from.r + (endValue.r - from.r) * f, from.g + (endValue.g - from.g) * f,
                from.b + (endValue.b - from.b) * f, from.a + (endValue.a - from.a) * f), duration);
        }

        public static void DOKill(this Component target) => DOTween.Kill(target);

        public static Tween SetEase(this Tween t, Ease ease)
        {
            t.ease = ease;
            return t;
        }
    }
}
