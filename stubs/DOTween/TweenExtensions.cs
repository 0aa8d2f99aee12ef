// Stand-in for DOTween's settings and control extensions (DG.Tweening): ease, delay, loops, auto-kill, completion callback, sequence building, pause, restart and kill.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// Plays the tween loops times; -1 loops forever (it then never completes).
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        /// <summary>
        /// With false, the tween is kept after it completes, so it can be restarted.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        /// <summary>
        /// Replaces the completion callback.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// Adds t at the end of the sequence.
        /// </summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Insert(s.Duration, t);
            return s;
        }

        /// <summary>
        /// Adds t to play alongside the tween added last.
        /// </summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Insert(s.LastInsert, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Pause<T>(this T t) where T : Tween
        {
            t.playing = false;
            return t;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            t.Restart(includeDelay, changeDelayTo);
        }

        /// <summary>
        /// Drops the tween where it stands; it neither plays nor completes again.
        /// </summary>
        public static void Kill(this Tween t)
        {
            t.killed = true;
        }

        /// <summary>
        /// True while the tween is alive, not paused and not complete.
        /// </summary>
        public static bool IsPlaying(this Tween t)
        {
            return !t.killed && t.playing;
        }
    }
}
