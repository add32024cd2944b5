// Stand-in for the DOTween library (DG.Tweening): the called members only. A tween keeps its
// position in seconds over all loops and applies the current loop's part to its target every frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, OutQuad }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tween
    {
        internal float duration, position;
        internal int loops = 1;
        internal bool playing = true;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.Object target;
        internal Action<float> apply;

        internal float Total { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }
        /// <summary>Eased progress of the current loop: each loop restarts from the start value
        /// (DOTween's default LoopType.Restart).</summary>
        internal float Progress
        {
            get
            {
                if (duration <= 0) return loops < 0 ? 0 : 1;
                float k = (float)Math.Floor(position / duration), f = position / duration - k;
                if (loops >= 0 && k >= loops) f = 1;
                return ease == Ease.Linear ? f : f * (2 - f);
            }
        }
        public float fullPosition
        {
            get { return position; }
            set { position = Mathf.Clamp(value, 0, Total); apply(Progress); }
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!t.target) { tweens.Remove(t); continue; }
                if (!t.playing) continue;
                t.fullPosition = t.position + dt;
                if (t.position >= t.Total) t.playing = false;
            }
        }
        internal static Tweener Add(UnityEngine.Object target, float duration, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t) { return t.playing; }
        public static float Duration(this Tween t, bool includeLoops = true) { return includeLoops ? t.Total : t.duration; }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Quaternion local = target.localRotation, world = target.rotation;
            return DOTween.Add(target, duration, p =>
            {
                if (mode == RotateMode.LocalAxisAdd) target.localRotation = local * Quaternion.Euler(endValue * p);
                else target.rotation = Quaternion.Euler(endValue * p) * world;
            });
        }
    }
}
