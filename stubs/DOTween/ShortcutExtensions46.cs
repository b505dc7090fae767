// Stand-in for the DOTween tween library (DG.Tweening): the UI shortcuts (DOTween46).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            Tweener t = DOTween.To(() => target.color.a, x =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, x);
            }, endValue, duration);
            t.target = target;
            return t;
        }
    }
}
