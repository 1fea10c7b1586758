// Stand-in for the DOTween SDK (DG.Tweening): the shortcut (DO...), settings (Set.../On...) and control
// (Play, Kill ...) extension methods that the client calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration);
        }

        // FastBeyond360: the Euler angles go straight to the end value, so a full turn is a full turn.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return DOTween.To(() => target.localRotation, x => target.localRotation = x, endValue, duration);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, x => target.color = x, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return target.DOFadeGraphic(endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return target.DOFadeGraphic(endValue, duration);
        }

        static Tweener DOFadeGraphic(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, x =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, x);
            }, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            t._autoKill = true;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t._delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t._ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t._loops = loops == 0 ? 1 : loops;
            t._loopType = loopType;
            return t;
        }

        // true: the tween runs on unscaled time, so it goes on while Time.timeScale is 0.
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t._independentUpdate = isIndependentUpdate;
            return t;
        }

        /// <summary>
        /// The update type is ignored and every tween advances in the driver's Update, which is
        /// what DOTween does for UpdateType.Normal, the only value this stub defines.
        /// </summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
        {
            t._independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t._onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t._onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            return s.Add(t, s._duration);
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            return s.Add(t, s._lastStart);
        }
    }

    public static class TweenExtensions
    {
        public static void Play(this Tween t)
        {
            t._playing = true;
        }

        public static void PlayBackwards(this Tween t)
        {
            t._backwards = true;
            t._playing = true;
        }

        // complete: first moves the tween to its end, which calls OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t._active)
                return;
            if (complete && t._loops >= 0)
                t.Goto(t.FullDuration);
            t._active = false;
            t._playing = false;
            (t as Sequence)?.KillChildren();
            DOTween.Remove(t);
        }
    }
}
