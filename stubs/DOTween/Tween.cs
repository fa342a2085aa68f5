// Stand-in for DOTween: tweens, tweeners and sequences.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        const float EndTolerance = 1e-4f;

        internal object id;
        internal Ease ease;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal float duration;
        internal float elapsed;
        internal bool active = true;
        internal bool started;
        internal bool complete;

        internal abstract void Startup();
        internal abstract void Apply(float progress);
        internal abstract void ApplyEnd();
        internal abstract bool TargetGone();

        // Puts the tween at 'time' seconds of its own timeline; the first call captures the start values.
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            if (time < duration - EndTolerance)
            {
                Apply(DOTween.Evaluate(ease, time / duration));
                return;
            }
            ApplyEnd();
            if (!complete)
            {
                complete = true;
                onComplete?.Invoke();
            }
        }

        internal void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            Goto(elapsed);
            if (complete)
            {
                DoKill();
            }
        }

        internal virtual void DoKill()
        {
            active = false;
            DOTween.Remove(this);
        }
    }

    public sealed class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Action startup;
        readonly Action<float> apply;
        readonly Action applyEnd;

        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float> apply, Action applyEnd)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            this.applyEnd = applyEnd;
            ease = Ease.OutQuad;
        }

        internal override void Startup()
        {
            if (!TargetGone())
            {
                startup();
            }
        }

        internal override void Apply(float progress)
        {
            if (!TargetGone())
            {
                apply(progress);
            }
        }

        internal override void ApplyEnd()
        {
            if (!TargetGone())
            {
                applyEnd();
            }
        }

        internal override bool TargetGone()
        {
            return (object)target != null && target == null;
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tween tween)> items = new List<(float, Tween)>();
        float lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween tween)
        {
            lastStart = duration;
            return Insert(duration, tween);
        }

        /// <summary>
        /// Join uses the start of the last Append only, because Insert leaves lastStart unchanged
        /// here. DOTween's Join uses the position of the last tween added in any way, Insert
        /// included.
        /// </summary>
        public Sequence Join(Tween tween)
        {
            return Insert(lastStart, tween);
        }

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.Remove(tween);
            items.Insert(items.FindLastIndex(i => i.start <= atPosition) + 1, (atPosition, tween));
            duration = Math.Max(duration, atPosition + tween.duration);
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i] = (items[i].start + interval, items[i].tween);
            }
            duration += interval;
            lastStart += interval;
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float progress)
        {
            Drive(progress * duration, false);
        }

        internal override void ApplyEnd()
        {
            Drive(duration, true);
        }

        void Drive(float time, bool end)
        {
            foreach (var (start, tween) in items.ToArray())
            {
                if (tween.active && !tween.complete && time >= start)
                {
                    tween.Goto(end ? tween.duration : Math.Min(time - start, tween.duration));
                }
            }
        }

        internal override bool TargetGone()
        {
            return items.Exists(i => i.tween.TargetGone());
        }

        internal override void DoKill()
        {
            base.DoKill();
            foreach (var item in items)
            {
                item.tween.active = false;
            }
        }
    }

    class TweenWait : CustomYieldInstruction
    {
        readonly Tween tween;

        public TweenWait(Tween tween)
        {
            this.tween = tween;
        }

        public override bool keepWaiting => tween.active && !tween.complete;
    }
}
