// Stand-in for the DOTween tween library (DG.Tweening): a tween and how it advances, loops and completes.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal float delayElapsed;
        internal float position;
        internal int loops = 1;
        internal int completedLoops;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate;
        internal bool isPlaying = true;
        internal bool started;
        internal bool active = true;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        // Reads the start values (once, when the delay has passed); sets the value for an eased progress.
        internal Action startup;
        internal Action<float> apply;

        internal Tween() { }

        internal void Update(float dt)
        {
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay)
                    return;
                dt = delayElapsed - delay;
            }
            if (!started)
            {
                Startup();
                Call(onStart);
                if (!active)
                    return;
            }
            position += dt;
            bool complete = false;
            while (position >= duration)
            {
                if (loops != -1 && completedLoops + 1 >= loops)
                {
                    position = duration;
                    complete = true;
                    break;
                }
                if (duration <= 0)
                {
                    position = 0;
                    break;
                }
                position -= duration;
                completedLoops++;
            }
            Goto();
            if (complete && active)
            {
                Call(onComplete);
                TweenManager.Kill(this, false);
            }
        }

        // Jumps to the end and calls OnComplete; a tween with infinite loops cannot complete (as in DOTween).
        internal void Complete()
        {
            if (loops == -1)
                return;
            if (!started)
                Startup();
            completedLoops = loops - 1;
            position = duration;
            Goto();
            Call(onComplete);
        }

        void Startup()
        {
            started = true;
            Safe(startup);
        }

        void Goto()
        {
            float t = duration > 0 ? position / duration : 1;
            if (loopType == LoopType.Yoyo && completedLoops % 2 == 1)
                t = 1 - t;
            float value = EaseManager.Evaluate(ease, t);
            Safe(() => apply(value));
        }

        // DOTween's safe mode: a getter or setter that fails (its object is gone) kills the tween with a warning.
        void Safe(Action action)
        {
            if (!active)
                return;
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: target or field missing, tween killed: " + e.Message);
                TweenManager.Kill(this, false);
            }
        }

        // DOTween's safe mode: an error inside a callback is logged and the tweens go on.
        static void Call(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback: " + e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener() { }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal TweenerCore() { }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct PathOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path { }
}
