// Small stand-in for DOTween (DG.Tweening): a fade of a UI graphic's alpha, ticked by the engine
// stand-in's frames.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        readonly Graphic target;
        readonly float endValue;
        readonly float duration;
        float delay;
        float elapsed;
        float startValue;
        TweenCallback onComplete;

        internal Tweener(Graphic target, float endValue, float duration)
        {
            this.target = target;
            this.endValue = endValue;
            this.duration = duration;
            Engine.tweens.Add(this);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        /// <summary>After the delay the alpha moves from its value then to the end value over the duration.</summary>
        internal void Tick(float deltaTime)
        {
            if (delay > 1e-5f)
            {
                delay -= deltaTime;
                return;
            }
            if (elapsed == 0) startValue = target.color.a;
            elapsed += deltaTime;
            var color = target.color;
            color.a = elapsed >= duration - 1e-5f ? endValue : startValue + (endValue - startValue) * elapsed / duration;
            target.color = color;
            if (elapsed < duration - 1e-5f) return;
            Engine.tweens.Remove(this);
            if (onComplete != null) onComplete();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, endValue, duration);
        }
    }
}
