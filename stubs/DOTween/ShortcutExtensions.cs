// Stand-in for the DOTween tween library (DG.Tweening): the Transform and Component shortcuts.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Every shortcut in this stub ignores snapping. In DOTween, true rounds the tweened values
        /// to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Own(DOTween.To(() => target.position, x => target.position = x, endValue, duration), target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Own(DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration), target);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Own(DOTween.To(() => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration), target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Own(DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration), target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.eulerAngles, x => target.rotation = Quaternion.Euler(x.x, x.y, x.z), endValue, duration, mode);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, () => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration, mode);
        }

        /// Moves by byValue over the duration, adding only its own change, so other moves on the same transform blend in.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 to = Vector3.zero;
            return Own(DOTween.To(() => to, x =>
            {
                Vector3 diff = x - to;
                to = x;
                target.localPosition = target.localPosition + diff;
            }, byValue, duration), target);
        }

        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 to = Vector3.zero;
            return Own(DOTween.To(() => to, x =>
            {
                Vector3 diff = x - to;
                to = x;
                target.localEulerAngles = target.localEulerAngles + diff;
            }, byValue, duration), target);
        }

        /// A deterministic punch: the scale swings around its start value (vibrato half-waves, the back swings
        /// scaled by elasticity), fading out to the start value at the end.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var t = new TweenerCore<Vector3, Vector3, VectorOptions>();
            Vector3 start = Vector3.zero;
            t.startup = () => start = target.localScale;
            t.apply = p =>
            {
                float s = (float)Math.Sin(p * Math.PI * vibrato);
                if (s < 0)
                    s *= elasticity;
                target.localScale = start + punch * (s * (1 - p));
            };
            return TweenManager.Add(t, duration, target);
        }

        /// A deterministic shake of the local rotation around its start value, back at the start value at the end.
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            // randomness is ignored, so the shake always keeps the direction of strength. DOTween
            // shakes in random directions spread by randomness.
            var t = new TweenerCore<Vector3, Vector3, VectorOptions>();
            Vector3 start = Vector3.zero;
            t.startup = () => start = target.localEulerAngles;
            t.apply = p =>
            {
                float s = (float)Math.Sin(p * Math.PI * vibrato);
                if (fadeOut)
                    s *= 1 - p;
                target.localEulerAngles = start + strength * s;
            };
            return TweenManager.Add(t, duration, target);
        }

        /// Moves the local position from where it is through the waypoints, in straight segments at constant speed.
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathType, pathMode, resolution and gizmoColor are ignored, so a CatmullRom path
            // still runs in straight segments. DOTween curves such a path through the waypoints.
            var t = new TweenerCore<Vector3, Path, PathOptions>();
            Vector3[] points = null;
            float[] lengths = null;
            float total = 0;
            t.startup = () =>
            {
                points = new Vector3[path.Length + 1];
                points[0] = target.localPosition;
                path.CopyTo(points, 1);
                lengths = new float[path.Length];
                for (int i = 0; i < path.Length; i++)
                {
                    lengths[i] = (points[i + 1] - points[i]).magnitude;
                    total += lengths[i];
                }
            };
            t.apply = p =>
            {
                float d = Math.Clamp(p, 0, 1) * total;
                for (int i = 0; i < lengths.Length; i++)
                {
                    if (d <= lengths[i])
                    {
                        target.localPosition = points[i] + (points[i + 1] - points[i]) * (lengths[i] > 0 ? d / lengths[i] : 1);
                        return;
                    }
                    d -= lengths[i];
                }
                target.localPosition = points[points.Length - 1];
            };
            return TweenManager.Add(t, duration, target);
        }

        /// Kills every tween whose target is this component; with complete, they jump to their end first.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        static T Own<T>(T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        // RotateMode.Fast turns the shortest way on each axis, as DOTween does.
        static Tweener Rotate(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            var t = new TweenerCore<Vector3, Vector3, VectorOptions>();
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            t.startup = () =>
            {
                start = getter();
                change = endValue - start;
                // Only Fast is handled specially; every other mode turns by endValue minus start.
                // So WorldAxisAdd and LocalAxisAdd do not add endValue to the rotation, as they do
                // in DOTween.
                if (mode == RotateMode.Fast)
                    change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
            };
            t.apply = p => setter(start + change * p);
            return TweenManager.Add(t, duration, target);
        }

        static float Shortest(float angle)
        {
            angle %= 360;
            if (angle > 180)
                angle -= 360;
            else if (angle < -180)
                angle += 360;
            return angle;
        }
    }
}
