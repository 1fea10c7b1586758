// Stand-in for the DOTween SDK (DG.Tweening): DOTween's entry points (To, Sequence, Init, the defaults) and the
// hidden driver whose Update, run by the engine stand-in's frame loop, advances every running tween.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOTween
    {
        public static bool defaultAutoKill = true;
        public static bool defaultTimeScaleIndependent;

        static readonly List<Tween> _tweens = new List<Tween>();
        static DOTweenDriver _driver;

        public static void Init()
        {
            EnsureDriver();
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener(duration, () =>
            {
                float start = getter();
                return p => setter(start + (endValue - start) * p);
            }));
        }

        // The virtual tween: no getter, the setter receives the value from startValue to endValue.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Add(new Tweener(duration, () => p => setter(startValue + (endValue - startValue) * p)));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new Tweener(duration, () =>
            {
                Vector2 start = getter();
                return p => setter(new Vector2(start.x + (endValue.x - start.x) * p, start.y + (endValue.y - start.y) * p));
            }));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener(duration, () =>
            {
                Vector3 start = getter();
                return p => setter(Lerp(start, endValue, p));
            }));
        }

        // A rotation tweened through its Euler angles to the given angles.
        public static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener(duration, () =>
            {
                Vector3 start = getter().eulerAngles;
                return p => setter(Quaternion.Euler(Lerp(start, endValue, p)));
            }));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new Tweener(duration, () =>
            {
                Color start = getter();
                return p => setter(Lerp(start, endValue, p));
            }));
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
        }

        internal static Color Lerp(Color a, Color b, float p)
        {
            return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureDriver();
            _tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        // The driver lives on a hidden object; when the engine's scene was reset it is gone, and so are the old tweens.
        static void EnsureDriver()
        {
            if (_driver != null)
                return;
            _tweens.Clear();
            var go = new GameObject("[DOTween]");
            Object.DontDestroyOnLoad(go);
            _driver = go.AddComponent<DOTweenDriver>();
        }

        internal static void Update()
        {
            foreach (Tween tween in _tweens.ToArray())
                if (tween._active)
                    // A tween whose target or callback throws is logged and killed; the others go on, as in DOTween.
                    try { tween.Step(tween._independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime); }
                    catch (System.Exception e) { Debug.LogException(e); tween.Kill(); }
        }
    }

    // The hidden component whose Update advances the tweens once a frame.
    internal sealed class DOTweenDriver : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update();
        }
    }
}
