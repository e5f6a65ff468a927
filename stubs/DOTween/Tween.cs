// Stand-in for DOTween (DG.Tweening): the tween types, the callback delegate, the ease enum and the update loop that runs tweens on the host's tween step.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Stored on a tween; the stand-in always interpolates linearly.</summary>
    public enum Ease
    {
        Unset,
        InSine,
        InOutBounce
    }

    public abstract class Tween
    {
        internal float duration;
        internal bool isRelative;
        internal Ease easeType = Ease.Unset;
        internal TweenCallback onComplete;
        internal TweenCallback onStepComplete;
        // Inside a sequence a tween is run by the sequence, not on its own.
        internal bool isSequenced;
        internal bool started;
        internal bool completed;
        internal bool killed;
        internal float elapsed;

        internal Tween(float duration)
        {
            this.duration = duration < 0 ? 0 : duration;
        }

        /// <summary>True while every object the tween writes to still exists.</summary>
        internal abstract bool TargetsAlive();

        /// <summary>Captures the start values; called when the tween first runs.</summary>
        internal abstract void Startup();

        /// <summary>Writes the values at the given time (0..duration) of the tween.</summary>
        internal abstract void Goto(float elapsedTime);

        internal float Progress(float elapsedTime)
        {
            if (duration <= 0)
                return 1;
            float p = elapsedTime / duration;
            return p < 0 ? 0 : p > 1 ? 1 : p;
        }

        /// <summary>Advances the tween by dt; returns true when it has completed (or was killed).</summary>
        internal bool Step(float dt)
        {
            if (killed || completed)
                return true;
            if (!TargetsAlive())
            {
                killed = true;
                return true;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += dt;
            if (elapsed > duration)
                elapsed = duration;
            Goto(elapsed);
            if (killed)
                return true;
            if (elapsed >= duration)
            {
                completed = true;
                Fire(onStepComplete);
                Fire(onComplete);
                return true;
            }
            return false;
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (System.Exception e)
            {
                // As DOTween's safe mode: an error in a callback is reported and the tweens go on.
                Host.Log("[dotween] error in tween callback: " + e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Object[] targets;
        readonly System.Func<Tweener, System.Action<float>> setup;
        System.Action<float> apply;

        /// <param name="setup">Captures the start value (reading isRelative) and returns the writer for a fraction 0..1.</param>
        internal Tweener(float duration, System.Func<Tweener, System.Action<float>> setup, params Object[] targets) : base(duration)
        {
            this.targets = targets;
            this.setup = setup;
            TweenManager.Add(this);
        }

        internal bool Relative { get { return isRelative; } }

        internal override bool TargetsAlive()
        {
            foreach (var t in targets)
                if (t == null)
                    return false;
            return true;
        }

        internal override void Startup()
        {
            apply = setup(this);
        }

        internal override void Goto(float elapsedTime)
        {
            apply(Progress(elapsedTime));
        }
    }

    public sealed class Sequence : Tween
    {
        sealed class Entry
        {
            public float at;
            public Tween tween;
            public int order;
        }

        readonly List<Entry> entries = new List<Entry>();

        internal Sequence() : base(0)
        {
            TweenManager.Add(this);
        }

        internal void Place(float at, Tween tween)
        {
            if (tween == null || tween == this)
                return;
            tween.isSequenced = true;
            TweenManager.Remove(tween);
            entries.Add(new Entry { at = at < 0 ? 0 : at, tween = tween, order = entries.Count });
            // Nested tweens run in time order; equal start times keep the order they were added in.
            entries.Sort((a, b) => a.at != b.at ? a.at.CompareTo(b.at) : a.order.CompareTo(b.order));
            float end = at + tween.duration;
            if (end > duration)
                duration = end;
        }

        internal override bool TargetsAlive()
        {
            foreach (var e in entries)
                if (!e.tween.completed && !e.tween.TargetsAlive())
                    return false;
            return true;
        }

        internal override void Startup()
        {
        }

        internal override void Goto(float elapsedTime)
        {
            foreach (var e in entries)
            {
                var t = e.tween;
                if (t.completed || t.killed || elapsedTime < e.at)
                    continue;
                if (!t.TargetsAlive())
                {
                    killed = true;
                    return;
                }
                if (!t.started)
                {
                    t.started = true;
                    t.Startup();
                }
                t.elapsed = elapsedTime - e.at;
                if (t.elapsed > t.duration)
                    t.elapsed = t.duration;
                t.Goto(t.elapsed);
                if (t.elapsed >= t.duration)
                {
                    t.completed = true;
                    Fire(t.onStepComplete);
                    Fire(t.onComplete);
                }
            }
        }
    }

    /// <summary>Runs the tweens that are not nested in a sequence, once a frame.</summary>
    static class TweenManager
    {
        static readonly List<Tween> active = new List<Tween>();

        static TweenManager()
        {
            Host.TweenStep += Update;
            Host.Reset += active.Clear;
        }

        internal static void Add(Tween t)
        {
            active.Add(t);
        }

        internal static void Remove(Tween t)
        {
            active.Remove(t);
        }

        static void Update()
        {
            // Tweens created by callbacks during this step start on the next one.
            foreach (var t in active.ToArray())
            {
                if (t.Step(Time.deltaTime))
                    active.Remove(t);
            }
        }
    }
}
