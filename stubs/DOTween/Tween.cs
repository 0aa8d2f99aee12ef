// Stand-in for DOTween's Tween, Tweener and Sequence (DG.Tweening): timed value changes run on the engine's frame clock.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        InOutSine,
        OutQuad,
        OutQuart
    }

    public enum RotateMode
    {
        Fast
    }

    /// <summary>
    /// A running tween. It waits its delay, then starts (capturing its start values), plays its
    /// duration once per loop and, after the last loop, applies the end value, calls onComplete
    /// once and, unless auto-kill is off, is killed.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>A frame within this time of a point counts as reaching it (float clock steps).</summary>
        internal const float Epsilon = 1e-4f;

        public TweenCallback onComplete;

        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal bool autoKill = true;
        internal bool playing = true;
        internal bool killed;
        internal bool started;

        private bool m_DelayDone;
        private float m_DelayElapsed;
        private float m_Position;
        private int m_CompletedLoops;

        internal Tween()
        {
            TweenRunner.Add(this);
        }

        internal abstract float Duration { get; }

        /// <summary>True when the tween's target is a destroyed object.</summary>
        internal abstract bool TargetDestroyed { get; }

        /// <summary>Captures the start values; called once, when the tween first starts.</summary>
        internal abstract void Begin();

        /// <summary>Applies the state at position (0..Duration) of the current loop.</summary>
        internal abstract void Apply(float position);

        /// <summary>Puts the target back to the state at position 0.</summary>
        internal abstract void Rewind();

        /// <summary>Prepares a fresh pass through the loop.</summary>
        internal virtual void NewLoop()
        {
        }

        /// <summary>
        /// Moves the tween dt seconds on. Returns false when the tween is over.
        /// </summary>
        internal bool Advance(float dt)
        {
            if (!m_DelayDone)
            {
                m_DelayElapsed += dt;
                if (m_DelayElapsed < delay - Epsilon)
                    return true;
                dt = System.Math.Max(0f, m_DelayElapsed - delay);
                m_DelayDone = true;
                if (!started)
                {
                    started = true;
                    Begin();
                }
            }

            m_Position += dt;
            if (m_Position < Duration - Epsilon)
            {
                Apply(m_Position);
                return true;
            }

            Apply(Duration);
            m_CompletedLoops++;
            if (loops >= 0 && m_CompletedLoops >= loops)
            {
                playing = false;
                onComplete?.Invoke();
                return false;
            }

            // The next loop plays again from the captured start values; a zero-length loop runs
            // once per frame.
            m_Position = Duration > 0f ? System.Math.Max(0f, m_Position - Duration) : 0f;
            NewLoop();
            return true;
        }

        /// <summary>
        /// Puts the tween back to its start values and plays it again from the beginning, waiting
        /// its delay again when includeDelay is set. A killed tween stays dead.
        /// </summary>
        internal void Restart(bool includeDelay, float changeDelayTo)
        {
            if (killed)
                return;
            if (changeDelayTo >= 0f)
                delay = changeDelayTo;
            if (started)
                Rewind();
            NewLoop();
            m_Position = 0f;
            m_CompletedLoops = 0;
            if (includeDelay)
            {
                m_DelayElapsed = 0f;
                m_DelayDone = false;
            }
            playing = true;
        }
    }

    /// <summary>
    /// A tween of one value: on start, begin captures the start value and returns the function that
    /// applies an eased progress (0 to 1) between it and the end value.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object m_Target;
        private readonly float m_Duration;
        private readonly System.Func<System.Action<float>> m_Begin;
        private System.Action<float> m_Apply;

        internal Tweener(UnityEngine.Object target, float duration, System.Func<System.Action<float>> begin)
        {
            m_Target = target;
            m_Duration = duration;
            m_Begin = begin;
        }

        internal UnityEngine.Object Target
        {
            get { return m_Target; }
        }

        internal override float Duration
        {
            get { return m_Duration; }
        }

        internal override bool TargetDestroyed
        {
            get { return (object)m_Target != null && m_Target == null; }
        }

        internal override void Begin()
        {
            m_Apply = m_Begin();
        }

        internal override void Apply(float position)
        {
            float t = m_Duration > 0f ? System.Math.Min(1f, position / m_Duration) : 1f;
            m_Apply(Eased(ease, t));
        }

        internal override void Rewind()
        {
            m_Apply(0f);
        }

        private static float Eased(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutSine:
                    return (1f - (float)System.Math.Cos(System.Math.PI * t)) / 2f;
                case Ease.OutQuart:
                    return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }

    /// <summary>
    /// Tweens laid out on one timeline: each starts at its insertion time and plays once per loop
    /// of the sequence; their own delays and loops are not used.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public Tween tween;
            public float at;
            public bool done;
        }

        private readonly List<Item> m_Items = new List<Item>();
        private float m_Duration;
        private float m_LastInsert;

        internal Sequence()
        {
        }

        internal override float Duration
        {
            get { return m_Duration; }
        }

        internal override bool TargetDestroyed
        {
            get { return false; }
        }

        internal void Insert(float at, Tween tween)
        {
            TweenRunner.Remove(tween);
            m_Items.Add(new Item { tween = tween, at = at });
            m_LastInsert = at;
            m_Duration = System.Math.Max(m_Duration, at + tween.Duration);
        }

        internal float LastInsert
        {
            get { return m_LastInsert; }
        }

        internal void AddInterval(float interval)
        {
            m_Duration += interval;
        }

        internal override void Begin()
        {
        }

        internal override void Apply(float position)
        {
            foreach (Item item in m_Items)
            {
                if (item.done || position < item.at - Epsilon)
                    continue;
                Tween tween = item.tween;
                if (tween.TargetDestroyed)
                {
                    item.done = true;
                    continue;
                }
                if (!tween.started)
                {
                    tween.started = true;
                    tween.Begin();
                }
                float local = position - item.at;
                if (local < tween.Duration - Epsilon)
                {
                    tween.Apply(System.Math.Max(0f, local));
                    continue;
                }
                tween.Apply(tween.Duration);
                item.done = true;
                tween.onComplete?.Invoke();
            }
        }

        internal override void Rewind()
        {
            for (int i = m_Items.Count - 1; i >= 0; i--)
            {
                Tween tween = m_Items[i].tween;
                if (tween.started && !tween.TargetDestroyed)
                    tween.Rewind();
            }
        }

        internal override void NewLoop()
        {
            foreach (Item item in m_Items)
                item.done = false;
        }
    }

    /// <summary>
    /// Runs every playing tween once per frame (after coroutines, before LateUpdate). Tweens made
    /// during that step start on the next frame; clearing the world drops them all.
    /// </summary>
    internal static class TweenRunner
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();

        static TweenRunner()
        {
            UnityEngine.EngineLoop.FrameStep += Step;
            UnityEngine.EngineLoop.Cleared += Clear;
        }

        internal static void Add(Tween tween)
        {
            s_Tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            s_Tweens.Remove(tween);
        }

        internal static List<Tween> Tweens
        {
            get { return s_Tweens; }
        }

        private static void Step()
        {
            float dt = UnityEngine.Time.deltaTime;
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (tween.killed)
                    continue;
                if (tween.TargetDestroyed)
                {
                    tween.killed = true;
                    continue;
                }
                if (!tween.playing)
                    continue;
                try
                {
                    if (!tween.Advance(dt) && tween.autoKill)
                        tween.killed = true;
                }
                catch (System.Exception e)
                {
                    // As in the engine, a failing callback is logged and the frame goes on; the
                    // tween that failed is dropped.
                    tween.killed = true;
                    UnityEngine.Debug.LogException(e);
                }
            }
            s_Tweens.RemoveAll(t => t.killed);
        }

        private static void Clear()
        {
            foreach (Tween tween in s_Tweens)
                tween.killed = true;
            s_Tweens.Clear();
        }
    }
}
