// Small working replacement for DOTween (DG.Tweening): the tweens the game's scripts start. A tween
// waits out its delay, moves its value from where it stands to the end value over its duration on
// the stand-in engine's frames, then calls its OnComplete.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tween
    {
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> set;
        Action complete;
        float delay, elapsed;

        /// <summary>begin reads the start value and returns the setter of a fraction from 0 to 1.</summary>
        internal Tween(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
            Engine.Run(Step);
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            complete = action;
            return this;
        }

        bool Step()
        {
            elapsed += Time.deltaTime;
            if (elapsed < delay) return true;
            set = set ?? begin();
            float f = Math.Min(1, (elapsed - delay) / duration);
            set(f);
            if (f < 1) return true;
            complete?.Invoke();
            return false;
        }

        internal static float Lerp(float from, float to, float f) => from + (to - from) * f;
    }

    public static class ShortcutExtensions
    {
        public static Tween DOColor(this Graphic target, Color end, float duration) => new Tween(duration, () =>
        {
            Color from = target.color;
            return f => target.color = new Color(Tween.Lerp(from.r, end.r, f), Tween.Lerp(from.g, end.g, f), Tween.Lerp(from.b, end.b, f), Tween.Lerp(from.a, end.a, f));
        });

        public static Tween DORotateQuaternion(this Transform target, Quaternion end, float duration) => new Tween(duration, () =>
        {
            Vector3 from = target.localRotation.eulerAngles, to = end.eulerAngles;
            return f => target.localRotation = Quaternion.Euler(Tween.Lerp(from.x, to.x, f), Tween.Lerp(from.y, to.y, f), Tween.Lerp(from.z, to.z, f));
        });

        public static Tween DOLocalMoveY(this Transform target, float end, float duration) => new Tween(duration, () =>
        {
            Vector3 from = target.localPosition;
            return f => target.localPosition = new Vector3(from.x, Tween.Lerp(from.y, end, f), from.z);
        });
    }
}
