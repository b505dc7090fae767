// Stand-in for the DOTween tween library (DG.Tweening): DOTween.To/Kill and the manager that ticks every live tween on the stand-in engine's frames.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var t = new TweenerCore<float, float, FloatOptions>();
            float start = 0;
            t.startup = () => start = getter();
            t.apply = p => setter(start + (endValue - start) * p);
            return TweenManager.Add(t, duration, null);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            var t = new TweenerCore<Vector3, Vector3, VectorOptions>();
            Vector3 start = Vector3.zero;
            t.startup = () => start = getter();
            t.apply = p => setter(start + (endValue - start) * p);
            return TweenManager.Add(t, duration, null);
        }

        /// Kills every tween whose target (or id) is targetOrId; with complete, they jump to their end first.
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.Kill(targetOrId, complete);
        }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            StandIn.OnFrame += Update;
            StandIn.OnBoot += tweens.Clear;
        }

        internal static T Add<T>(T t, float duration, object target) where T : Tween
        {
            t.duration = duration;
            t.target = target;
            tweens.Add(t);
            return t;
        }

        internal static void Kill(Tween t, bool complete)
        {
            if (!t.active)
                return;
            if (complete)
                t.Complete();
            t.active = false;
            tweens.Remove(t);
        }

        internal static int Kill(object targetOrId, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                // Only a tween's target is compared, by reference, because tweens in this stub
                // have no id. DOTween's Kill also matches a tween whose id equals targetOrId.
                if (t.active && t.target != null && ReferenceEquals(t.target, targetOrId))
                {
                    Kill(t, complete);
                    count++;
                }
            }
            return count;
        }

        // Once a frame: tweens on destroyed objects die silently, playing ones advance by (unscaled) delta time.
        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active)
                    continue;
                if (t.target is Object o && o == null)
                {
                    Kill(t, false);
                    continue;
                }
                if (t.isPlaying)
                    t.Update(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }
    }
}
