// Stand-in for the DOTween tween library (DG.Tweening): controlling a tween once made.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// On a null tween these do nothing, as DOTween's safe mode does.
        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null) t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null) t.isPlaying = true;
            return t;
        }
    }
}
