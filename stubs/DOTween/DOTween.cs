// Stand-in for DOTween's DOTween class (DG.Tweening): sequences and tweens of a float through a getter and setter.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// Moves the value read by getter, from what it holds at the start, to endValue, handing
        /// each step to setter.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float from = getter();
                return p => setter(from + (endValue - from) * p);
            });
        }

        /// <summary>
        /// Hands setter the values from startValue to endValue.
        /// </summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(null, duration, () => p => setter(startValue + (endValue - startValue) * p));
        }
    }
}
