// Stand-in for the DOTween tween library (DG.Tweening): its enums and the ease formulas.
using System;

namespace DG.Tweening
{
    public enum Ease
    {
        /// <summary>
        /// Only some of DOTween's eases are listed here; Quart, Quint, Expo, Circ, Bounce,
        /// InOutElastic and others are missing. The Back and Elastic members also come in another
        /// order, so their int values differ from DOTween's.
        /// </summary>
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InBack, OutBack, InOutBack, InElastic, OutElastic
    }

    /// <summary>
    /// This stub's Tween plays Incremental as Restart. In DOTween, each Incremental loop starts
    /// where the last one ended.
    /// </summary>
    public enum LoopType { Restart, Yoyo, Incremental }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public enum PathType { Linear, CatmullRom }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    // The standard easing equations on a normalized time t (0..1); unknown eases fall back to OutQuad.
    internal static class EaseManager
    {
        const float Overshoot = 1.70158f;
        const float Period = 0.3f;
        const float PiOver2 = (float)(Math.PI / 2);
        const float TwoPi = (float)(Math.PI * 2);

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1 - (float)Math.Cos(t * PiOver2);
                case Ease.OutSine:
                    return (float)Math.Sin(t * PiOver2);
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    t -= 1;
                    return t * t * t + 1;
                case Ease.InOutCubic:
                    return t < 0.5f ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
                case Ease.InBack:
                    return t * t * ((Overshoot + 1) * t - Overshoot);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((Overshoot + 1) * t + Overshoot) + 1;
                case Ease.InOutBack:
                {
                    float s = Overshoot * 1.525f;
                    t *= 2;
                    if (t < 1)
                        return 0.5f * (t * t * ((s + 1) * t - s));
                    t -= 2;
                    return 0.5f * (t * t * ((s + 1) * t + s) + 2);
                }
                case Ease.InElastic:
                {
                    if (t <= 0 || t >= 1)
                        return t <= 0 ? 0 : 1;
                    float s = Period / TwoPi * (float)Math.Asin(1 / Overshoot);
                    t -= 1;
                    return -(Overshoot * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - s) * TwoPi / Period));
                }
                case Ease.OutElastic:
                {
                    if (t <= 0 || t >= 1)
                        return t <= 0 ? 0 : 1;
                    float s = Period / TwoPi * (float)Math.Asin(1 / Overshoot);
                    return Overshoot * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s) * TwoPi / Period) + 1;
                }
                default:
                    return -t * (t - 2);
            }
        }
    }
}
