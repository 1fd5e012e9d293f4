// Stand-in for DOTween (DG.Tweening): tweens of transforms and sequences of them, advanced each frame
// in scaled time by a kept runner. Written from what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad
    }

    public enum RotateMode
    {
        Fast,
        LocalAxisAdd
    }

    public abstract class Tween
    {
        internal Object Target;
        internal float Duration;
        internal Ease EaseType = Ease.OutQuad;
        internal TweenCallback Completed;
        internal float Elapsed;
        internal bool Killed;
        internal readonly int MadeOnFrame = Time.frameCount;

        // Sets what the tween moves to where it stands at this time from its start
        internal abstract void Goto(float time);

        internal float Eased(float time)
        {
            float t = Duration > 0f ? Math.Min(time / Duration, 1f) : 1f;
            switch (EaseType)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return t * (2f - t);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                default:
                    return t;
            }
        }
    }

    public sealed class Tweener : Tween
    {
        // Takes the start value when the tween starts, and gives the setter for the eased progress
        private readonly Func<Action<float>> _start;
        private Action<float> _set;

        internal Tweener(Object target, float duration, Func<Action<float>> start)
        {
            Target = target;
            Duration = duration;
            _start = start;
        }

        internal override void Goto(float time)
        {
            if (_set == null)
                _set = _start();
            _set(Eased(time));
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _tweens = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            EaseType = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(Duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Playing.Remove(t);
            _tweens.Add(new KeyValuePair<float, Tween>(atPosition, t));
            Duration = Math.Max(Duration, atPosition + t.Duration);
            return this;
        }

        public Sequence Play()
        {
            return this;
        }

        internal override void Goto(float time)
        {
            float local = Eased(time) * Duration;
            foreach (KeyValuePair<float, Tween> item in _tweens)
            {
                if (local >= item.Key && item.Value.Target != null)
                    item.Value.Goto(local - item.Key);
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Playing = new List<Tween>();
        private static GameObject _runner;

        public static void Init()
        {
            if (_runner != null)
                return;

            Playing.Clear();
            _runner = new GameObject("[DOTween]", typeof(TweenRunner));
            Object.DontDestroyOnLoad(_runner);
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        /// <summary>
        /// The complete flag is ignored here: killed tweens stop where they stand and their
        /// OnComplete never runs, whereas DOTween with complete set to true first sends them to
        /// their end and fires the callback. Only tweens whose target is this exact object are
        /// matched; DOTween would also match tweens by id.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> killed = Playing.FindAll(t => ReferenceEquals(t.Target, targetOrId));
            killed.ForEach(t => t.Killed = true);
            Playing.RemoveAll(t => t.Killed);
            return killed.Count;
        }

        internal static T Play<T>(T tween) where T : Tween
        {
            Playing.Add(tween);
            return tween;
        }

        // A tween starts on the frame after it was made; one whose target was destroyed is dropped
        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in Playing.ToArray())
            {
                if (tween.Killed || tween.MadeOnFrame == Time.frameCount)
                    continue;
                if (!ReferenceEquals(tween.Target, null) && tween.Target == null)
                {
                    Playing.Remove(tween);
                    continue;
                }

                tween.Elapsed += deltaTime;
                tween.Goto(tween.Elapsed);
                if (tween.Elapsed >= tween.Duration)
                {
                    Playing.Remove(tween);
                    tween.Completed?.Invoke();
                }
            }
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.EaseType = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.Completed = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener To(Transform target, float duration, Func<Action<float>> start)
        {
            return DOTween.Play(new Tweener(target, duration, start));
        }

        /// <summary>
        /// The snapping argument is ignored here and in DOLocalMoveX and DOLocalMoveY; in DOTween,
        /// true rounds the moved values to whole numbers.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return f => target.localPosition = from + (endValue - from) * f;
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () =>
            {
                float from = target.localPosition.x;
                return f => target.localPosition.x = from + (endValue - from) * f;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () =>
            {
                float from = target.localPosition.y;
                return f => target.localPosition.y = from + (endValue - from) * f;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return f => target.localScale = from + (endValue - from) * f;
            });
        }

        // LocalAxisAdd turns by the angles on top of the start rotation; Fast goes the shorter way to them
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(target, duration, () =>
            {
                Quaternion from = target.localRotation;
                if (mode == RotateMode.LocalAxisAdd)
                    return f => target.localRotation = from * Quaternion.Euler(endValue * f);
                return f => target.localRotation = Quaternion.Lerp(from, Quaternion.Euler(endValue), f);
            });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
