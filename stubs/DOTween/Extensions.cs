// Stand-in for DOTween (DG.Tweening): DOTween.Sequence, the settings extensions (TweenSettingsExtensions, TweenExtensions) and the Transform and UI shortcuts (ShortcutExtensions, DOTweenModuleUI).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>A new empty sequence; it plays from the next tween step.</summary>
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>The end value becomes an offset from the start value.</summary>
        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (t != null && !t.started)
                t.isRelative = true;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
                t.easeType = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onComplete = action;
            return t;
        }

        /// <summary>Called each time a loop ends; a tween without loops has one, ending with the tween.</summary>
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
                t.onStepComplete = action;
            return t;
        }

        /// <summary>Adds the tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Place(s.duration, t);
            return s;
        }

        /// <summary>Adds the tween at the given time of the sequence, beside what is there.</summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            s.Place(atPosition, t);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>The length of the tween in seconds (a sequence: up to the end of its last nested tween).</summary>
        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return t.duration;
        }
    }

    public static class ShortcutExtensions
    {
        internal static float Lerp(float a, float b, float p)
        {
            return a + (b - a) * p;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p), Lerp(a.z, b.z, p));
        }

        internal static Vector3 Snap(Vector3 v, bool snapping)
        {
            if (!snapping)
                return v;
            return new Vector3((float)System.Math.Round(v.x), (float)System.Math.Round(v.y), (float)System.Math.Round(v.z));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(duration, tw =>
            {
                Vector3 start = target.localScale;
                Vector3 end = tw.Relative ? start + endValue : endValue;
                return p => target.localScale = Lerp(start, end, p);
            }, target);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(duration, tw =>
            {
                Vector3 start = target.position;
                Vector3 end = tw.Relative ? start + endValue : endValue;
                return p => target.position = Snap(Lerp(start, end, p), snapping);
            }, target);
        }

        /// <summary>A tween of one float, read when the tween starts and written at each step.</summary>
        internal static Tweener To(Object target, float duration, System.Func<float> get, System.Action<float> set, float endValue)
        {
            return new Tweener(duration, tw =>
            {
                float start = get();
                float end = tw.Relative ? start + endValue : endValue;
                return p => set(Lerp(start, end, p));
            }, target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.position.x, x => target.position = Snap(new Vector3(x, target.position.y, target.position.z), snapping), endValue);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.position.y, y => target.position = Snap(new Vector3(target.position.x, y, target.position.z), snapping), endValue);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.localPosition.x, x => target.localPosition = Snap(new Vector3(x, target.localPosition.y, target.localPosition.z), snapping), endValue);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.localPosition.y, y => target.localPosition = Snap(new Vector3(target.localPosition.x, y, target.localPosition.z), snapping), endValue);
        }

        /// <summary>
        /// Shakes the position through vibrato * duration random offsets of up to strength, each turned
        /// from the last by half a turn give or take randomness degrees, shrinking when fadeOut, then
        /// back to the start.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            int count = System.Math.Max(2, (int)System.Math.Round(vibrato * duration));
            var offsets = new Vector3[count];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 0; i < count - 1; i++)
            {
                float amplitude = fadeOut ? strength * (count - 1 - i) / (count - 1) : strength;
                if (i > 0)
                    angle += 180 + UnityEngine.Random.Range(-randomness, randomness);
                double rad = angle * System.Math.PI / 180;
                offsets[i] = new Vector3((float)System.Math.Cos(rad) * amplitude, (float)System.Math.Sin(rad) * amplitude, 0);
            }
            offsets[count - 1] = Vector3.zero;
            return Waypoints(target, duration, offsets, snapping);
        }

        /// <summary>
        /// Punches the position towards punch and oscillates back to the start: vibrato * duration
        /// swings, shrinking, the ones past the start scaled by elasticity (0..1).
        /// </summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            if (elasticity < 0)
                elasticity = 0;
            if (elasticity > 1)
                elasticity = 1;
            int count = System.Math.Max(2, (int)System.Math.Round(vibrato * duration));
            var offsets = new Vector3[count];
            for (int i = 0; i < count - 1; i++)
            {
                float amplitude = (float)(count - 1 - i) / (count - 1);
                offsets[i] = i % 2 == 0 ? punch * amplitude : punch * (-amplitude * elasticity);
            }
            offsets[count - 1] = Vector3.zero;
            return Waypoints(target, duration, offsets, snapping);
        }

        /// <summary>Moves the position through start + each offset in equal time slices.</summary>
        static Tweener Waypoints(Transform target, float duration, Vector3[] offsets, bool snapping)
        {
            return new Tweener(duration, tw =>
            {
                Vector3 start = target.position;
                return p =>
                {
                    float f = p * offsets.Length;
                    int i = (int)f;
                    if (i >= offsets.Length)
                    {
                        target.position = Snap(start + offsets[offsets.Length - 1], snapping);
                        return;
                    }
                    Vector3 from = i == 0 ? Vector3.zero : offsets[i - 1];
                    target.position = Snap(start + Lerp(from, offsets[i], f - i), snapping);
                };
            }, target);
        }
    }

    public static class DOTweenModuleUI
    {
        /// <summary>Fades the alpha of a UI Image or Text.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, duration, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }
    }
}
