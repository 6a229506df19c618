// Stand-in for DOTween (DG.Tweening): Tween, Tweener, Sequence and the value tweener TweenerCore.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal Ease easeType = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool isIndependentUpdate;
        internal bool autoKill = true;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isBackwards;
        internal bool started;
        internal float elapsed;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        // Takes the start values from the target.
        internal abstract void Startup();

        // Sets the target at an eased fraction of the way from start to end.
        internal abstract void Apply(float eased);

        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            float fraction = 1f;
            if (duration > 0f)
            {
                int loop = (int)(time / duration);
                if (loops > 0 && loop >= loops)
                {
                    loop = loops - 1;
                }
                fraction = (time - loop * duration) / duration;
                if (loopType == LoopType.Yoyo && loop % 2 == 1)
                {
                    fraction = 1f - fraction;
                }
            }
            Apply(easeCurve != null ? easeCurve.Evaluate(fraction) : Evaluate(easeType, fraction));
        }

        internal void Advance(float deltaTime)
        {
            if (!isPlaying)
            {
                return;
            }
            elapsed += isBackwards ? -deltaTime : deltaTime;
            bool completed = !isBackwards && elapsed >= FullDuration;
            bool rewound = isBackwards && elapsed <= 0f;
            if (completed)
            {
                elapsed = FullDuration;
            }
            if (rewound)
            {
                elapsed = 0f;
            }
            Goto(elapsed);
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (!active || !(completed || rewound))
            {
                return;
            }
            isPlaying = false;
            if (completed)
            {
                if (onComplete != null)
                {
                    onComplete();
                }
                if (autoKill)
                {
                    active = false;
                }
            }
        }

        // Plays on unless already at the end it is heading for.
        internal void Play(bool backwards)
        {
            isBackwards = backwards;
            if (active && (backwards ? elapsed > 0f : elapsed < FullDuration))
            {
                isPlaying = true;
            }
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * (2.70158f * t + 1.70158f) + 1f;
                default:
                    return -t * (t - 2f);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        // Jumps the target to the given (or, relative, current plus given) value and tweens back to where it was.
        internal abstract void SetFrom(bool relative);
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> children = new List<Tween>();
        private readonly List<float> starts = new List<float>();

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            starts.Add(duration);
            children.Add(t);
            duration += t.FullDuration;
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float eased)
        {
            float time = eased * duration;
            for (int i = 0; i < children.Count; i++)
            {
                if (time >= starts[i] || children[i].started)
                {
                    children[i].Goto(Mathf.Clamp(time - starts[i], 0f, children[i].FullDuration));
                }
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        private readonly DOGetter<T1> getter;
        private readonly DOSetter<T1> setter;
        private readonly Func<T1, T2> read;
        private readonly Func<T2, T2, float, T1> lerp;
        private readonly Func<T2, T2, T2> add;
        private T2 startValue;
        private T2 endValue;

        internal TweenerCore(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> read, Func<T2, T2, float, T1> lerp, Func<T2, T2, T2> add)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.read = read;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            startValue = read(getter());
        }

        internal override void Apply(float eased)
        {
            setter(lerp(startValue, endValue, eased));
        }

        internal override void SetFrom(bool relative)
        {
            T2 current = read(getter());
            startValue = relative ? add(current, endValue) : endValue;
            endValue = current;
            started = true;
            Apply(0f);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }

    /// <summary>
    /// These option structs are empty in this stub; DOTween's carry settings, such as snapping in
    /// FloatOptions and alphaOnly in ColorOptions.
    /// </summary>
    public struct FloatOptions
    {
    }

    public struct VectorOptions
    {
    }

    public struct ColorOptions
    {
    }

    public struct QuaternionOptions
    {
    }
}
