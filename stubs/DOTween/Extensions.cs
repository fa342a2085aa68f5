// Stand-in for DOTween: the shortcut tweens on Transform and Text, and the chaining and control extensions.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = default;
            return DOTween.Register(new Tweener(target, duration, () => start = target.position,
                p => target.position = start + (endValue - start) * p, () => target.position = endValue));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion start = default;
            Quaternion end = Quaternion.Euler(endValue);
            return DOTween.Register(new Tweener(target, duration, () => start = target.rotation,
                p => target.rotation = Quaternion.Slerp(start, end, p), () => target.rotation = end));
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 start = default;
            return DOTween.Register(new Tweener(target, duration, () => start = target.localScale,
                p => target.localScale = start + Punch(punch, p, vibrato, elasticity), () => target.localScale = start));
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Quaternion start = default;
            return DOTween.Register(new Tweener(target, duration, () => start = target.localRotation,
                p => target.localRotation = start * Quaternion.Euler(Punch(punch, p, vibrato, elasticity)), () => target.localRotation = start));
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            Color start = default;
            return DOTween.Register(new Tweener(target, duration, () => start = target.color,
                p => target.color = start + (endValue - start) * p, () => target.color = endValue));
        }

        // A swing that shoots out towards punch, comes back past the start (scaled by elasticity) vibrato times in all, and dies out at the end.
        static Vector3 Punch(Vector3 punch, float p, int vibrato, float elasticity)
        {
            float wave = (float)Math.Sin(Math.PI * vibrato * p);
            if (wave < 0)
            {
                wave *= elasticity;
            }
            return punch * (wave * (1 - p));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.ease = ease;
            }
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null)
            {
                t.isIndependentUpdate = isIndependentUpdate;
            }
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            if (t != null)
            {
                t.id = id;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Tweens play from their creation and are never paused here.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        /// <summary>
        /// Kill takes no complete flag here; DOTween's Kill has an optional one that first jumps
        /// the tween to its end. Killing skips onComplete, as DOTween does with that flag off.
        /// </summary>
        public static void Kill(this Tween t)
        {
            if (t != null && t.active)
            {
                t.DoKill();
            }
        }

        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return t == null ? null : new TweenWait(t);
        }
    }
}
