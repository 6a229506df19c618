// Stand-in for DOTween (DG.Tweening): the DOTween entry points, the live tween list and the enums.
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases are defined here; DOTween's Ease enum has many more, such as InOutSine and
    /// Elastic curves.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBack
    }

    public enum LoopType
    {
        /// <summary>
        /// DOTween's LoopType also has Incremental, which this enum lacks.
        /// </summary>
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        /// <summary>
        /// Fast is the only mode here; DOTween's RotateMode also has FastBeyond360, WorldAxisAdd
        /// and LocalAxisAdd.
        /// </summary>
        Fast
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent runner;

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int, int, NoOptions>(null, getter, setter, endValue, duration, v => v,
                (a, b, e) => (int)System.Math.Round(a + (b - a) * (double)e), (a, b) => a + b));
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return ToColor(null, getter, setter, endValue, duration);
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static TweenerCore<float, float, FloatOptions> ToFloat(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration, bool snapping)
        {
            return Add(new TweenerCore<float, float, FloatOptions>(target, getter, setter, endValue, duration, v => v,
                (a, b, e) => snapping ? (float)System.Math.Round(a + (b - a) * e) : a + (b - a) * e, (a, b) => a + b));
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> ToVector(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3, Vector3, VectorOptions>(target, getter, setter, endValue, duration, v => v,
                (a, b, e) => a + (b - a) * e, (a, b) => a + b));
        }

        internal static TweenerCore<Color, Color, ColorOptions> ToColor(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new TweenerCore<Color, Color, ColorOptions>(target, getter, setter, endValue, duration, v => v,
                (a, b, e) => new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e),
                (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a)));
        }

        // Rotation by Euler angles, each axis the short way round (RotateMode.Fast).
        internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> ToRotation(object target, DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, getter, setter, endValue, duration, q => q.eulerAngles,
                (a, b, e) => Quaternion.Euler(a.x + ShortAngle(a.x, b.x) * e, a.y + ShortAngle(a.y, b.y) * e, a.z + ShortAngle(a.z, b.z) * e),
                (a, b) => a + b));
        }

        private static float ShortAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }

        // The runner is made on first use, and again after it was destroyed (then the old tweens are dropped).
        private static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && t.target is UnityEngine.Object o && o == null)
                {
                    t.active = false;
                }
                if (t.active)
                {
                    t.Advance(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static int ForTarget(object target, System.Action<Tween> action)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && ReferenceEquals(t.target, target))
                {
                    action(t);
                    count++;
                }
            }
            return count;
        }
    }
}
