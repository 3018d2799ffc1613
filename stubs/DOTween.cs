// DOTween replacement (not the real library): the few tweens the game's scripts call. A tween
// takes its start values when it starts, eases linearly, advances with the engine stand-in's scaled
// time each frame, and calls OnComplete at its end. Tweens play on their own unless in a sequence.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration, elapsed;
        internal bool paused, complete, killed;
        bool started;
        readonly Action begin;
        readonly Action<float> apply;
        TweenCallback onComplete;

        internal Tween(float duration, Action begin, Action<float> apply)
        {
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            DOTween.tweens.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween Pause()
        {
            paused = true;
            return this;
        }

        public Tween Play()
        {
            paused = false;
            return this;
        }

        public void Kill()
        {
            killed = true;
            DOTween.tweens.Remove(this);
        }

        // Ends when the tween completes or is killed.
        public YieldInstruction WaitForCompletion() => new Completion(this);

        // t: seconds since the tween started.
        internal virtual void Goto(float t)
        {
            if (!started)
            {
                started = true;
                begin();
            }
            // Progress here is linear in time. DOTween's default ease is OutQuad, which starts
            // fast and slows toward the end.
            apply(duration > 0 ? Math.Min(t / duration, 1) : 1);
            if (t >= duration)
            {
                Complete();
            }
        }

        internal void Complete()
        {
            complete = true;
            DOTween.tweens.Remove(this);
            try
            {
                onComplete?.Invoke();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        sealed class Completion : YieldInstruction
        {
            readonly Tween tween;

            internal Completion(Tween tween)
            {
                this.tween = tween;
            }

            internal override bool keepWaiting => !tween.complete && !tween.killed;
        }
    }

    // Appended tweens run one after another; inserted ones from their position.
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new();

        internal Sequence() : base(0, null, null)
        {
        }

        public Sequence Append(Tween t) => Insert(duration, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            items.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        internal override void Goto(float t)
        {
            foreach (var (at, tween) in items)
            {
                if (t >= at && !tween.complete)
                {
                    tween.Goto(t - at);
                }
            }
            if (t >= duration)
            {
                Complete();
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new();

        public static Sequence Sequence() => new();

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.paused && !t.killed && !t.complete)
                {
                    t.elapsed += dt;
                    t.Goto(t.elapsed);
                }
            }
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        // From where the target is, through the points in order, at even speed.
        public static Tween DOPath(this Transform target, Vector3[] path, float duration)
        {
            var points = new List<Vector3>();
            var length = 0f;
            return new Tween(duration, () =>
            {
                points.Add(target.position);
                points.AddRange(path);
                for (int i = 1; i < points.Count; i++)
                {
                    length += (points[i] - points[i - 1]).magnitude;
                }
            }, t =>
            {
                var left = t * length;
                for (int i = 1; i < points.Count; i++)
                {
                    var segment = (points[i] - points[i - 1]).magnitude;
                    if (left <= segment || i == points.Count - 1)
                    {
                        target.position = Vector3.Lerp(points[i - 1], points[i], segment > 0 ? left / segment : 1);
                        return;
                    }
                    left -= segment;
                }
            });
        }

        public static Tween DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            var from = Quaternion.identity;
            return new Tween(duration, () => from = target.rotation, t =>
            {
                // Normalised linear blend along the shorter way.
                var sign = from.x * endValue.x + from.y * endValue.y + from.z * endValue.z + from.w * endValue.w < 0 ? -1 : 1;
                var q = new Quaternion(
                    from.x + (sign * endValue.x - from.x) * t,
                    from.y + (sign * endValue.y - from.y) * t,
                    from.z + (sign * endValue.z - from.z) * t,
                    from.w + (sign * endValue.w - from.w) * t);
                var norm = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                target.rotation = t >= 1 ? endValue : new Quaternion(q.x / norm, q.y / norm, q.z / norm, q.w / norm);
            });
        }

        public static Tween DOFade(this TMP_Text target, float endValue, float duration)
        {
            var from = 0f;
            return new Tween(duration, () => from = target.color.a, t => target.color.a = from + (endValue - from) * t);
        }
    }
}
