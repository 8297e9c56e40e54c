// Stand-in for DOTween (DG.Tweening): DOTween.To, CanvasGroup.DOFade, Transform.DOScaleY, SetEase and
// OnComplete. Tweens advance with the engine's frames, end exactly on their target value, then call
// OnComplete; a tween whose target object is destroyed is killed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
        InBack,
        OutBack,
        InOutBack,
        InOutExpo
    }

    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float createdAt;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool started;
        internal DOGetter<float> getter;
        internal DOSetter<float> setter;
        internal float startValue;
        internal float endValue;
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var tween = new Tweener { getter = getter, setter = setter, endValue = endValue, duration = duration, createdAt = UnityEngine.Time.time };
            tweens.Add(tween);
            return tween;
        }

        internal static void Tick(float deltaTime)
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (!tween.active || (!(tween.target is null) && tween.target == null))
                {
                    tweens.Remove(tween);
                    continue;
                }
                if (!tween.started)
                {
                    tween.started = true;
                    tween.startValue = tween.getter();
                }
                float t = tween.duration <= 0f ? 1f : (UnityEngine.Time.time - tween.createdAt) / tween.duration;
                if (t >= 1f)
                {
                    tweens.Remove(tween);
                    tween.setter(tween.endValue);
                    try
                    {
                        tween.onComplete?.Invoke();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                else
                {
                    tween.setter(tween.startValue + (tween.endValue - tween.startValue) * Evaluate(tween.ease, t));
                }
            }
        }

        internal static void Reset()
        {
            tweens.Clear();
        }

        static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            const float s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InBack:
                    return t * t * ((s + 1f) * t - s);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    t *= 2f;
                    if (t < 1f)
                    {
                        return 0.5f * (t * t * ((s2 + 1f) * t - s2));
                    }
                    t -= 2f;
                    return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
                case Ease.InOutExpo:
                    // At t = 0 this gives 0.5 × 2^-10, about 0.0005, where DOTween's InOutExpo
                    // returns exactly 0; the end at 1 is reached through the completion branch in
                    // Tick instead.
                    return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 0.5f * (2f - (float)Math.Pow(2, -20 * t + 10));
                default:
                    return -t * (t - 2f);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            Tweener tween = DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration);
            tween.target = target;
            return tween;
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            Tweener tween = DOTween.To(() => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
            tween.target = target;
            return tween;
        }
    }
}
