// Stand-in for the DOTween plug-in (DG.Tweening), which no package registry serves.
// It does only what the game's scripts call: transform shortcuts, sequences, eases, delays,
// loops, ids, kill, pause and play, advanced every frame by a hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InQuad,
        OutBounce
    }

    public enum RotateMode
    {
        Fast,
        LocalAxisAdd
    }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object id;
        internal Ease ease = Ease.Linear;
        internal float delay, duration;
        internal int loops = 1;
        internal bool killed, paused, nested;
        private double elapsed;
        private int loopsDone;

        // Shows the state at time t (0..duration) of the current loop.
        internal abstract void Render(float t);

        // Puts the targets back to the start values captured when this tween started.
        internal abstract void Rewind();

        internal abstract bool TargetLost();

        // Advances a top-level tween by one frame. The delay is waited once; at the end of a loop
        // the overshoot carries into the next one.
        internal void Advance(float dt)
        {
            if (TargetLost())
            {
                Kill();
                return;
            }
            elapsed += dt;
            while (elapsed >= delay)
            {
                Render((float)Math.Min(elapsed - delay, duration));
                if (killed || elapsed - delay < duration)
                {
                    return;
                }
                if (loops >= 0 && ++loopsDone >= loops)
                {
                    Kill();
                    return;
                }
                elapsed = duration > 0 ? elapsed - delay - duration : 0;
                delay = 0;
                Rewind();
                if (duration <= 0)
                {
                    return;
                }
            }
        }

        // Shows a nested tween at the time since its sequence reached its slot.
        internal void Goto(float local)
        {
            if (!killed && local >= delay)
            {
                Render(Math.Min(local - delay, duration));
            }
        }

        internal virtual void Kill()
        {
            killed = true;
            DOTween.active.Remove(this);
        }
    }

    public class Tweener : Tween
    {
        internal readonly Transform target;
        private readonly Func<Action<float>> begin;
        private Action<float> apply;

        // begin captures the start values and returns the setter for the eased progress (0 = start).
        internal Tweener(Transform target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            DOTween.Add(this);
        }

        internal override void Render(float t)
        {
            if (target == null)
            {
                return;
            }
            if (apply == null)
            {
                apply = begin();
            }
            float p = duration > 0 ? Math.Min(t / duration, 1) : 1;
            if (ease == Ease.InQuad)
            {
                p = p * p;
            }
            else if (ease == Ease.OutBounce && p < 1)
            {
                // Four parabolic arcs, each touching 1: in units of 1/2.75, centred at c with half-width w.
                float x = p * 2.75f;
                float c = x < 1 ? 0 : x < 2 ? 1.5f : x < 2.5f ? 2.25f : 2.625f;
                float w = x < 1 ? 1 : x < 2 ? 0.5f : x < 2.5f ? 0.25f : 0.125f;
                p = 1 - w * w + (x - c) * (x - c);
            }
            apply(p);
        }

        internal override void Rewind()
        {
            if (apply != null && target != null)
            {
                apply(0);
            }
        }

        internal override bool TargetLost()
        {
            return target == null;
        }
    }

    public class Sequence : Tween
    {
        // An item with neither tween nor callback is an interval.
        private sealed class Item
        {
            public float start, end;
            public Tween tween;
            public TweenCallback callback;
        }

        private readonly List<Item> items = new List<Item>();
        private int next;

        internal Sequence()
        {
            DOTween.Add(this);
        }

        internal void Add(float length, Tween tween, TweenCallback callback)
        {
            items.Add(new Item { start = duration, end = duration + length, tween = tween, callback = callback });
            duration += length;
        }

        // Runs, in order, every item the time t has reached; a finished tween is shown at its end.
        internal override void Render(float t)
        {
            while (next < items.Count && t >= items[next].start)
            {
                Item item = items[next];
                bool done = t >= item.end;
                if (item.tween != null)
                {
                    item.tween.Goto(done ? float.PositiveInfinity : t - item.start);
                }
                else if (item.callback != null)
                {
                    item.callback();
                }
                if (killed || !done)
                {
                    return;
                }
                next++;
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (items[i].tween != null)
                {
                    items[i].tween.Rewind();
                }
            }
            next = 0;
        }

        internal override bool TargetLost()
        {
            return items.Exists(item => item.tween != null && item.tween.TargetLost());
        }

        internal override void Kill()
        {
            base.Kill();
            items.ForEach(item => item.tween?.Kill());
        }
    }

    public static class DOTween
    {
        // Top-level tweens, playing or paused; appended tweens belong to their sequence instead.
        internal static readonly List<Tween> active = new List<Tween>();
        private static Runner runner;

        private class Runner : MonoBehaviour
        {
            private void Update()
            {
                Each(t => !t.paused, t => t.Advance(Time.deltaTime));
            }
        }

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            active.Add(t);
        }

        // Runs action on a copy of the active list, skipping tweens killed or appended meanwhile.
        internal static int Each(Func<Tween, bool> match, Action<Tween> action)
        {
            int count = 0;
            foreach (Tween t in active.ToArray())
            {
                if (!t.killed && !t.nested && match(t))
                {
                    action(t);
                    count++;
                }
            }
            return count;
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>
        /// This matches on the id alone. DOTween's Kill(targetOrId) also kills tweens whose target
        /// is the given object.
        /// </summary>
        public static int Kill(object id)
        {
            return Each(t => id != null && id.Equals(t.id), t => t.Kill());
        }

        public static int KillAll()
        {
            return Each(t => true, t => t.Kill());
        }

        public static void Clear()
        {
            KillAll();
            active.Clear();
        }

        public static int PauseAll()
        {
            return Each(t => true, t => t.paused = true);
        }

        public static int PlayAll()
        {
            return Each(t => t.paused, t => t.paused = false);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            DOTween.active.Remove(t);
            t.nested = true;
            s.Add(t.delay + t.duration, t, null);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Add(0, null, callback);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.Add(interval, null, null);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// The complete argument is ignored here, so the tween stops wherever it is. In DOTween,
        /// Kill(true) first completes the tween.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.killed)
            {
                t.Kill();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, duration, () => t.position, v => t.position = v, endValue, -1);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return Move(t, duration, () => t.position, v => t.position = v, new Vector3(0, endValue, 0), 1);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, duration, () => t.localPosition, v => t.localPosition = v, endValue, -1);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return Move(t, duration, () => t.localPosition, v => t.localPosition = v, new Vector3(endValue, 0, 0), 0);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Move(t, duration, () => t.localPosition, v => t.localPosition = v, new Vector3(0, endValue, 0), 1);
        }

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration)
        {
            return Move(t, duration, () => t.localPosition, v => t.localPosition = v, new Vector3(0, 0, endValue), 2);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, duration, () => t.localScale, v => t.localScale = v, endValue, -1);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return new Tweener(t, duration, () =>
            {
                Quaternion start = t.localRotation;
                if (mode == RotateMode.LocalAxisAdd)
                {
                    return p => t.localRotation = p == 0 ? start : start * Quaternion.Euler(endValue * p);
                }
                Quaternion end = Quaternion.Euler(endValue);
                return p => t.localRotation = Turn(start, end, p);
            });
        }

        public static Tweener DOLookAt(this Transform t, Vector3 worldPoint, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                Quaternion start = t.rotation;
                Vector3 dir = worldPoint - t.position;
                Quaternion end = dir.x == 0 && dir.y == 0 && dir.z == 0 ? start : Quaternion.LookRotation(dir);
                return p => t.rotation = Turn(start, end, p);
            });
        }

        // Swings vibrato half-waves around the start, shrinking to nothing at the end; the swings
        // to the other side are scaled by elasticity.
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            return new Tweener(t, duration, () =>
            {
                Quaternion rotation = t.localRotation;
                Vector3 start = t.localEulerAngles;
                return p =>
                {
                    float wave = (float)Math.Sin(p * Math.PI * vibrato);
                    wave = (1 - p) * (wave < 0 ? wave * elasticity : wave);
                    if (p <= 0 || p >= 1)
                    {
                        t.localRotation = rotation;
                    }
                    else
                    {
                        t.localEulerAngles = start + punch * wave;
                    }
                };
            });
        }

        /// <summary>
        /// complete is ignored here as well; in DOTween, DOKill(true) completes the matching tweens
        /// before killing them.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            Transform transform = target.transform;
            return DOTween.Each(t => t is Tweener tweener && ReferenceEquals(tweener.target, transform), t => t.Kill());
        }

        // Tweens the whole vector, or only the given axis (0 = x, 1 = y, 2 = z) of it, leaving the
        // other two as they are at each step. The blend is exact at both ends.
        private static Tweener Move(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end, int axis)
        {
            return new Tweener(t, duration, () =>
            {
                Vector3 start = get();
                return p =>
                {
                    Vector3 v = start * (1 - p) + end * p;
                    Vector3 now = axis < 0 ? v : get();
                    set(new Vector3(axis == 0 ? v.x : now.x, axis == 1 ? v.y : now.y, axis == 2 ? v.z : now.z));
                };
            });
        }

        private static Quaternion Turn(Quaternion from, Quaternion to, float p)
        {
            return p <= 0 ? from : p >= 1 ? to : Quaternion.Slerp(from, to, p);
        }
    }
}
