// Stand-in for DOTween (DG.Tweening): the transform tweens the game starts, run once a frame by the
// stand-in engine on its scaled time. Only the shortcuts and settings the game calls are here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        OutQuad,
        Linear,
        OutBack,
        OutBounce
    }

    public enum RotateMode
    {
        Fast
    }

    /// <summary>
    /// After its delay a tween takes its start value and eases to its end over its duration, once a
    /// loop; a Yoyo loop runs back. A loop count of -1 never ends.
    /// </summary>
    public class Tweener
    {
        static List<Tweener> all = new List<Tweener>();
        internal Transform target;
        Func<Vector3> get;
        Action<Vector3> set;
        Func<Vector3, Vector3> end;
        Vector3 from, to;
        float duration, delay, elapsed, shake;
        int loops = 1;
        LoopType loopType;
        Ease ease;
        bool started;

        internal Tweener(Transform target, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, float duration, float shake = 0)
        {
            this.target = target;
            this.get = get;
            this.set = set;
            this.end = end;
            this.duration = duration;
            this.shake = shake;
            // A duration of 0 sets the end at once.
            if (duration > 0 || !Step(0))
                all.Add(this);
        }

        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        internal static void StepAll()
        {
            foreach (Tweener t in all.ToList())
            {
                if (t.target.gameObject.destroyed || t.Step(Time.deltaTime))
                    all.Remove(t);
            }
        }

        internal static void Kill(Transform target)
        {
            all.RemoveAll(t => t.target == target);
        }

        // Moves the tween on by dt; true once it has ended.
        bool Step(float dt)
        {
            elapsed += dt;
            float t = elapsed - delay;
            if (t < 0)
                return false;
            if (!started)
            {
                started = true;
                from = get();
                to = end(from);
            }
            int loop = duration > 0 ? (int)(t / duration) : loops;
            bool done = loops >= 0 && loop >= loops;
            float p = done ? 1 : t / duration - loop;
            if (loopType == LoopType.Yoyo && (done ? loops - 1 : loop) % 2 == 1)
                p = 1 - p;
            Vector3 jitter = done || shake == 0 ? Vector3.zero
                : new Vector3(UnityEngine.Random.Range(-100, 101), UnityEngine.Random.Range(-100, 101), UnityEngine.Random.Range(-100, 101)) * (shake / 100);
            set((p == 1 ? to : p == 0 ? from : from + (to - from) * Eased(p)) + jitter);
            return done;
        }

        float Eased(float p)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return p;
                case Ease.OutBack:
                    return 1 + 2.70158f * (p - 1) * (p - 1) * (p - 1) + 1.70158f * (p - 1) * (p - 1);
                case Ease.OutBounce:
                    if (p < 1 / 2.75f)
                        return 7.5625f * p * p;
                    if (p < 2 / 2.75f)
                        return 7.5625f * (p -= 1.5f / 2.75f) * p + 0.75f;
                    if (p < 2.5f / 2.75f)
                        return 7.5625f * (p -= 2.25f / 2.75f) * p + 0.9375f;
                    return 7.5625f * (p -= 2.625f / 2.75f) * p + 0.984375f;
                default:
                    return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public static class ShortcutExtensions
    {
        // A tween of one axis (0, 1, 2) leaves the others to whatever else moves them.
        static Tweener To(Transform t, Func<Vector3> get, Action<Vector3> set, int axis, Vector3 endValue, float duration)
        {
            return new Tweener(t, get, v => set(axis < 0 ? v : Axis(get(), axis, v)), v => axis < 0 ? endValue : Axis(v, axis, endValue), duration);
        }

        static Vector3 Axis(Vector3 v, int axis, Vector3 from)
        {
            if (axis == 0)
                v.x = from.x;
            else if (axis == 1)
                v.y = from.y;
            else
                v.z = from.z;
            return v;
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, () => t.position, v => t.position = v, -1, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            return To(t, () => t.position, v => t.position = v, 0, new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return To(t, () => t.position, v => t.position = v, 1, new Vector3(0, endValue, 0), duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return To(t, () => t.localPosition, v => t.localPosition = v, 1, new Vector3(0, endValue, 0), duration);
        }

        // No rotation is applied to positions, so world and local rotation are the same angles.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(t, () => t.eulerAngles, v => t.eulerAngles = v, -1, endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return t.DORotate(endValue, duration, mode);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return To(t, () => t.localScale, v => t.localScale = v, -1, endValue, duration);
        }

        // Shakes around the start position by up to strength on each axis, and ends there.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping)
        {
            return new Tweener(t, () => t.position, v => t.position = v, v => v, duration, strength);
        }

        public static void DOKill(this Transform t)
        {
            Tweener.Kill(t);
        }
    }
}
