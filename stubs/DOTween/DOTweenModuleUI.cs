// Stand-in for DOTween's UI module (DG.Tweening): fades of an Image's or Text's alpha and of a CanvasGroup.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.alpha;
                return p => target.alpha = from + (endValue - from) * p;
            });
        }

        /// <summary>
        /// Changes only the alpha of the graphic's colour.
        /// </summary>
        private static Tweener Fade(Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.color.a;
                return p =>
                {
                    Color color = target.color;
                    color.a = from + (endValue - from) * p;
                    target.color = color;
                };
            });
        }
    }
}
