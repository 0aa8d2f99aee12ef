// Stand-in for DOTween's transform shortcuts (DG.Tweening): moves, scales and rotations tweened from their values at the start; pause and kill by target.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return p => target.position = Lerp(from, endValue, p);
            });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.position.y;
                return p =>
                {
                    Vector3 position = target.position;
                    position.y = from + (endValue - from) * p;
                    target.position = position;
                };
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return p => target.localPosition = Lerp(from, endValue, p);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return LocalAxis(target, 0, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return LocalAxis(target, 1, endValue, duration);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return LocalAxis(target, 2, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = Lerp(from, endValue, p);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localScale.y;
                return p =>
                {
                    Vector3 scale = target.localScale;
                    scale.y = from + (endValue - from) * p;
                    target.localScale = scale;
                };
            });
        }

        /// <summary>
        /// Turns the world rotation to the euler angles endValue the short way: each axis moves by
        /// its difference brought into -180..180, so a whole turn (0 to 360) does not move.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored: every rotation takes the short way on each axis.
            // DOTween honours RotateMode, so FastBeyond360, for example, would turn through whole
            // extra circles there.
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                Vector3 change = new Vector3(ShortAngle(endValue.x - from.x), ShortAngle(endValue.y - from.y), ShortAngle(endValue.z - from.z));
                return p => target.eulerAngles = new Vector3(from.x + change.x * p, from.y + change.y * p, from.z + change.z * p);
            });
        }

        /// <summary>
        /// Pauses every running tween whose target is target; returns how many.
        /// </summary>
        public static int DOPause(this Component target)
        {
            int paused = 0;
            foreach (Tween tween in TweenRunner.Tweens)
            {
                Tweener tweener = tween as Tweener;
                if (tweener != null && !tweener.killed && tweener.playing && (object)tweener.Target == target)
                {
                    tweener.playing = false;
                    paused++;
                }
            }
            return paused;
        }

        /// <summary>
        /// Kills every tween whose target is target, where it stands; returns how many.
        /// </summary>
        public static int DOKill(this Component target)
        {
            int killed = 0;
            foreach (Tween tween in TweenRunner.Tweens)
            {
                Tweener tweener = tween as Tweener;
                if (tweener != null && !tweener.killed && (object)tweener.Target == target)
                {
                    tweener.killed = true;
                    killed++;
                }
            }
            return killed;
        }

        private static Tweener LocalAxis(Transform target, int axis, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = target.localPosition;
                float from = axis == 0 ? start.x : axis == 1 ? start.y : start.z;
                return p =>
                {
                    float value = from + (endValue - from) * p;
                    Vector3 position = target.localPosition;
                    if (axis == 0)
                        position.x = value;
                    else if (axis == 1)
                        position.y = value;
                    else
                        position.z = value;
                    target.localPosition = position;
                };
            });
        }

        private static Vector3 Lerp(Vector3 from, Vector3 to, float p)
        {
            return new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
        }

        private static float ShortAngle(float degrees)
        {
            float angle = degrees % 360f;
            if (angle > 180f)
                angle -= 360f;
            else if (angle < -180f)
                angle += 360f;
            return angle;
        }
    }
}
