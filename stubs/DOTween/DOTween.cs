// Small working replacement for DOTween (namespace DG.Tweening), written for the calls the scripts make: tweens
// really run, frame by frame, from the value that stood when they began to their end value over their duration
// (after their delay), then call OnComplete. A hidden object that survives scene loads drives them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only Linear is defined here, while DOTween defines many more eases.
    /// </summary>
    public enum Ease
    {
        Linear
    }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        static GameObject driver;

        internal object target;
        float duration;
        float delay;
        float elapsed;
        bool linear;
        Func<Action<float>> begin;
        Action<float> apply;
        Action complete;

        internal static Tween To(object target, float duration, Func<Action<float>> begin)
        {
            if (driver == null || !driver.activeInHierarchy)
            {
                driver = new GameObject("[DOTween]");
                driver.AddComponent<TweenDriver>();
                UnityEngine.Object.DontDestroyOnLoad(driver);
            }
            Tween t = new Tween { target = target, duration = duration, begin = begin };
            running.Add(t);
            return t;
        }

        public Tween OnComplete(Action action)
        {
            complete = action;
            return this;
        }

        public Tween SetEase(Ease ease)
        {
            linear = ease == Ease.Linear;
            return this;
        }

        public Tween SetDelay(float seconds)
        {
            delay = seconds;
            return this;
        }

        internal static int Kill(object target)
        {
            return running.RemoveAll(t => t.target == target);
        }

        internal static void Advance()
        {
            foreach (Tween t in running.ToList())
            {
                Component c = t.target as Component;
                if (c != null && c.destroyed)
                {
                    running.Remove(t);
                    continue;
                }
                t.elapsed += Time.deltaTime;
                if (t.elapsed < t.delay || !running.Contains(t))
                {
                    continue;
                }
                if (t.apply == null)
                {
                    t.apply = t.begin();
                }
                float p = t.duration <= 0 ? 1 : Mathf.Clamp01((t.elapsed - t.delay) / t.duration);
                t.apply(t.linear ? p : 1 - (1 - p) * (1 - p));
                if (p >= 1)
                {
                    running.Remove(t);
                    if (t.complete != null)
                    {
                        t.complete();
                    }
                }
            }
        }
    }

    /// <summary>The hidden object's script: moves every running tween on by one frame.</summary>
    class TweenDriver : MonoBehaviour
    {
        void Update()
        {
            Tween.Advance();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform t, Vector3 end, float duration)
        {
            return Tween.To(t, duration, () => { Vector3 s = t.localScale; return p => t.localScale = Vector3.LerpUnclamped(s, end, p); });
        }

        public static Tween DOLocalMove(this Transform t, Vector3 end, float duration)
        {
            return Tween.To(t, duration, () => { Vector3 s = t.localPosition; return p => t.localPosition = Vector3.LerpUnclamped(s, end, p); });
        }

        public static Tween DOLocalMoveX(this Transform t, float end, float duration)
        {
            return Tween.To(t, duration, () => { float s = t.localPosition.x; return p => t.localPosition = new Vector3(s + (end - s) * p, t.localPosition.y, t.localPosition.z); });
        }

        public static Tween DOLocalMoveY(this Transform t, float end, float duration)
        {
            return Tween.To(t, duration, () => { float s = t.localPosition.y; return p => t.localPosition = new Vector3(t.localPosition.x, s + (end - s) * p, t.localPosition.z); });
        }

        public static Tween DOMove(this Transform t, Vector3 end, float duration)
        {
            return Tween.To(t, duration, () => { Vector3 s = t.position; return p => t.position = Vector3.LerpUnclamped(s, end, p); });
        }

        public static Tween DOMoveY(this Transform t, float end, float duration)
        {
            return Tween.To(t, duration, () => { float s = t.position.y; return p => t.position = new Vector3(t.position.x, s + (end - s) * p, t.position.z); });
        }

        public static Tween DORotate(this Transform t, Vector3 end, float duration)
        {
            // This lerps the local Euler angles component by component. Going from 350 to 10
            // degrees turns 340 degrees backwards here, whereas DOTween's default rotate mode
            // takes the short way.
            return Tween.To(t, duration, () => { Vector3 s = t.localEulerAngles; return p => t.localEulerAngles = Vector3.LerpUnclamped(s, end, p); });
        }

        /// <summary>Shakes the scale by up to punch and comes back to where it began.</summary>
        public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            // The vibrato and elasticity arguments are ignored. The scale makes one sine swing
            // that shrinks linearly, whereas DOTween's punch vibrates vibrato times.
            return Tween.To(t, duration, () => { Vector3 s = t.localScale; return p => t.localScale = s + punch * (Mathf.Sin(p * Mathf.PI * 2) * (1 - p)); }).SetEase(Ease.Linear);
        }

        /// <summary>Moves in numJumps arcs of height power and lands on end.</summary>
        public static Tween DOJump(this Transform t, Vector3 end, float power, int numJumps, float duration)
        {
            // This returns a plain Tween here, where DOTween's DOJump returns a Sequence.
            return Tween.To(t, duration, () =>
            {
                Vector3 s = t.position;
                return p => t.position = Vector3.LerpUnclamped(s, end, p) + new Vector3(0, power * Math.Abs(Mathf.Sin(p * Mathf.PI * numJumps)), 0);
            }).SetEase(Ease.Linear);
        }

        public static Tween DOColor(this SpriteRenderer r, Color end, float duration)
        {
            return Tween.To(r, duration, () => { Color s = r.color; return p => r.color = Color.Lerp(s, end, p); });
        }

        public static Tween DOFade(this SpriteRenderer r, float alpha, float duration)
        {
            return Tween.To(r, duration, () => { Color s = r.color; return p => r.color = new Color(s.r, s.g, s.b, s.a + (alpha - s.a) * p); });
        }

        public static Tween DOOrthoSize(this Camera c, float end, float duration)
        {
            return Tween.To(c, duration, () => { float s = c.orthographicSize; return p => c.orthographicSize = s + (end - s) * p; });
        }

        /// <summary>Stops the tweens whose target is this component.</summary>
        public static int DOKill(this Component target)
        {
            // DOKill takes no complete argument here. DOTween's DOKill can complete the tweens
            // before killing them.
            return Tween.Kill(target);
        }
    }
}
