// Stand-in for DG.Tweening (DOTween), the tweening package: a small working replacement with the
// members the game calls. Tweens start at once, take their start values on their first frame,
// and advance with the engine's frames; a tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases exist in this stub, and any value besides InQuad and OutElastic is linear
    /// in Eased; DOTween's Ease has many more.
    /// </summary>
    public enum Ease { Linear, InQuad, OutElastic }
    public enum PathType { CatmullRom }
    public enum PathMode { Full3D }

    public abstract class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        /// <summary>
        /// Linear is the default here, whereas DOTween's own default ease is OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;

        /// <summary>Moves to the point elapsed seconds in; true once at the end.</summary>
        internal bool Advance(float dt)
        {
            elapsed = Math.Min(elapsed + dt, duration);
            Apply();
            if (elapsed < duration) return false;
            onComplete?.Invoke();
            return true;
        }

        internal abstract void Apply();

        internal float Eased()
        {
            float t = duration <= 0 ? 1 : elapsed / duration;
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutElastic: return t <= 0 || t >= 1 ? t : MathF.Pow(2, -10 * t) * MathF.Sin((t - 0.075f) * 2 * MathF.PI / 0.3f) + 1;
                default: return t;
            }
        }

        public void Kill() => DOTween.Runner.tweens.Remove(this);
    }

    public class Tweener : Tween
    {
        Action start;
        Action<float> apply;
        bool started;
        internal float lookAhead = -1;

        internal Tweener(Transform target, float duration, Action start, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.start = start;
            this.apply = apply;
            DOTween.Runner.tweens.Add(this);
        }

        internal override void Apply()
        {
            if (!started) start();
            started = true;
            apply(Eased());
        }
    }

    public class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> parts = new List<(Tween, float)>();
        float lastStart;

        public Sequence Append(Tween t) => Insert(t, duration);
        public Sequence Join(Tween t) => Insert(t, lastStart);

        Sequence Insert(Tween t, float at)
        {
            DOTween.Runner.tweens.Remove(t);
            parts.Add((t, at));
            lastStart = at;
            duration = Math.Max(duration, at + t.duration);
            return this;
        }

        /// <summary>
        /// Play does nothing in this stub beyond returning the sequence, which already runs from
        /// creation; in DOTween it starts a paused or not yet started tween.
        /// </summary>
        public Sequence Play() => this;

        internal override void Apply()
        {
            foreach (var (tween, at) in parts)
                if (elapsed >= at && tween.elapsed < tween.duration) tween.Advance(elapsed - at - tween.elapsed);
        }
    }

    public static class DOTween
    {
        static TweenRunner runner;

        internal static TweenRunner Runner => runner ? runner : runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Runner.tweens.Add(s);
            return s;
        }
    }

    /// <summary>Advances every running tween once a frame.</summary>
    public class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                bool targetGone = !(t.target is null) && !t.target;
                if (targetGone || t.Advance(Time.deltaTime)) tweens.Remove(t);
            }
        }
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Turns the target to look lookAhead (0..1 of the path) ahead of where it is.</summary>
        public static Tweener SetLookAt(this Tweener t, float lookAhead)
        {
            t.lookAhead = lookAhead;
            return t;
        }

        /// <summary>Ends every tween of this target at once, running its OnComplete.</summary>
        public static int DOComplete(this Transform target)
        {
            int count = 0;
            foreach (var t in DOTween.Runner.tweens.ToArray())
            {
                if (!ReferenceEquals(t.target, target)) continue;
                t.Advance(t.duration);
                DOTween.Runner.tweens.Remove(t);
                count++;
            }
            return count;
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return new Tweener(target, duration, () => from = target.position, e => target.position = from + (endValue - from) * e);
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion from = default, to = default;
            return new Tweener(target, duration, () =>
            {
                from = target.rotation;
                to = Quaternion.LookRotation(towards - target.position);
            }, e => target.rotation = Quaternion.Lerp(from, to, e));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.localScale.x,
                e => target.localScale = new Vector3(from + (endValue - from) * e, target.localScale.y, target.localScale.z));
        }

        /// <summary>A Catmull-Rom path from where the target is through the waypoints.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            // pathType, pathMode and resolution are ignored in this stub; DOTween uses resolution
            // to set how finely a curved path is sampled.
            var points = new Vector3[path.Length + 1];
            Tweener tweener = null;
            tweener = new Tweener(target, duration, () =>
            {
                points[0] = target.position;
                path.CopyTo(points, 1);
            }, e =>
            {
                target.position = PathPoint(points, e);
                if (tweener.lookAhead < 0) return;
                var ahead = PathPoint(points, Math.Min(1, e + tweener.lookAhead)) - target.position;
                if (ahead.magnitude > 1e-4f) target.rotation = Quaternion.LookRotation(ahead);
            });
            return tweener;
        }

        static Vector3 PathPoint(Vector3[] p, float e)
        {
            int segments = p.Length - 1;
            float s = Mathf.Clamp01(e) * segments;
            int i = Math.Min((int)s, segments - 1);
            float t = s - i;
            Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, segments)];
            return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
        }
    }
}
