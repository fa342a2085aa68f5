// Stand-in for DOTween: the static entry points, the ease curves and the hidden runner that drives tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub has only three eases, unlike DOTween, which defines many more.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutBack
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float start = 0;
            return Register(new Tweener(null, duration, () => start = getter(), p => setter(start + (endValue - start) * p), () => setter(endValue)));
        }

        public static bool IsTweening(object id)
        {
            CheckRunner();
            return tweens.Exists(t => t.active && Equals(t.id, id));
        }

        internal static T Register<T>(T tween) where T : Tween
        {
            if (CheckRunner())
            {
                runner = new GameObject("[DOTween]");
                runner.AddComponent<DOTweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        // True when there is no runner (never made, or destroyed with everything by a reset): the tweens it drove are dropped.
        static bool CheckRunner()
        {
            if (runner != null)
            {
                return false;
            }
            foreach (Tween t in tweens.ToArray())
            {
                t.Kill();
            }
            tweens.Clear();
            return true;
        }

        internal static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active)
                {
                    continue;
                }
                if (t.TargetGone())
                {
                    t.Kill();
                    continue;
                }
                t.Advance(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }

        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return -p * (p - 2);
                case Ease.InOutBack:
                    const float s = 1.70158f * 1.525f;
                    p *= 2;
                    if (p < 1)
                    {
                        return 0.5f * (p * p * ((s + 1) * p - s));
                    }
                    p -= 2;
                    return 0.5f * (p * p * ((s + 1) * p + s) + 2);
                default:
                    return p;
            }
        }
    }

    // Runs after every Update and the coroutines, so a tween made in an Update moves in that frame.
    class DOTweenRunner : MonoBehaviour
    {
        /// <summary>
        /// In this stub every tween advances in LateUpdate, unlike DOTween, where tweens with the
        /// default update type advance in Update.
        /// </summary>
        void LateUpdate()
        {
            DOTween.Update();
        }
    }
}
