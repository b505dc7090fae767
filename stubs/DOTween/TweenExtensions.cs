// Stand-in for the DOTween tween library (DG.Tweening): controlling a tween once made.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// Kills the tween (it calls nothing more); with complete, it jumps to its end and calls OnComplete first.
        public static void Kill(this Tween t, bool complete = false)
        {
            TweenManager.Kill(t, complete);
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.isPlaying = true;
            return t;
        }
    }
}
