// Stand-in for DOTween (DG.Tweening): a small working replacement. A runner component advances the
// tweens each frame, eases their value from where it was to the end value and calls OnComplete at the
// end; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        OutCubic,
        OutBack
    }

    public class Tween
    {
        readonly UnityEngine.Object _target;
        readonly float _duration;
        readonly Action<float> _apply;
        float _elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;

        internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            _target = target;
            _duration = duration;
            _apply = apply;
            DOTweenComponent.Add(this);
        }

        /// <summary>Moves the tween on by deltaTime; true once it has ended.</summary>
        internal bool Advance(float deltaTime)
        {
            if ((object)_target != null && _target == null)
                return true;
            _elapsed = Math.Min(_elapsed + deltaTime, _duration);
            float t = _duration > 0 ? _elapsed / _duration : 1, u = t - 1;
            _apply?.Invoke(ease == Ease.OutCubic ? 1 + u * u * u : ease == Ease.OutBack ? 1 + 2.70158f * u * u * u + 1.70158f * u * u : 1 - u * u);
            if (_elapsed < _duration)
                return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent _instance;
        readonly List<Tween> _tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (_instance == null)
                _instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            _instance._tweens.Add(tween);
        }

        private void Update()
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (tween.Advance(Time.deltaTime))
                    _tweens.Remove(tween);
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(null, delay, null) { onComplete = callback };
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localPosition;
            return new Tween(target, duration, t => target.localPosition = from + (endValue - from) * t);
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            var from = target.localPosition.y;
            return new Tween(target, duration, t => target.localPosition.y = from + (endValue - from) * t);
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            var from = target.localScale;
            return new Tween(target, duration, t => target.localScale = from + (Vector3.one * endValue - from) * t);
        }

        public static Tween DOPivotY(this RectTransform target, float endValue, float duration)
        {
            var from = target.pivot.y;
            return new Tween(target, duration, t => target.pivot.y = from + (endValue - from) * t);
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}
