// Stand-in for DOTween (DG.Tweening): tweens that move their targets each frame by game time, with loops, yoyo, ease,
// delay, relative and speed-based values, sequences, kill by target and completion callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using Num = System.Numerics;

namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        Linear,
        InOutQuad,
        OutQuad
    }

    public enum RotateMode
    {
        Fast
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float fDuration, fDelay, fElapsed;
        internal int nLoops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool bRelative, bSpeedBased, bBegun, bKilled;
        internal TweenCallback onComplete;

        internal float FullDuration { get { return nLoops < 0 ? float.MaxValue : fDuration * nLoops; } }

        internal virtual void Begin()
        {
        }

        internal virtual void Apply(float fPart)
        {
        }

        /// <summary>
        /// Sets the state at fTime past the delay; a yoyo loop runs back on its odd turns.
        /// </summary>
        internal void Goto(float fTime)
        {
            if (!bBegun)
            {
                bBegun = true;
                Begin();
            }
            if (fDuration <= 0)
            {
                Apply(1);
                return;
            }
            int nLoop = (int)(fTime / fDuration);
            float fLocal = fTime - nLoop * fDuration;
            if (nLoops >= 0 && nLoop >= nLoops)
            {
                nLoop = nLoops - 1;
                fLocal = fDuration;
            }
            if (loopType == LoopType.Yoyo && nLoop % 2 == 1)
            {
                fLocal = fDuration - fLocal;
            }
            Apply(fLocal / fDuration);
        }

        /// <summary>
        /// Returns true once the tween has completed.
        /// </summary>
        internal bool Step(float dt)
        {
            fElapsed += dt;
            if (fElapsed < fDelay)
            {
                return false;
            }
            if (!bBegun)
            {
                bBegun = true;
                Begin();
            }
            float fTime = fElapsed - fDelay;
            bool bComplete = fTime >= FullDuration;
            Goto(bComplete ? FullDuration : fTime);
            if (bComplete && onComplete != null)
            {
                onComplete();
            }
            return bComplete;
        }
    }

    /// <summary>
    /// Tweens up to four numbers from the value the getter gives when the tween begins to the end value.
    /// </summary>
    public class Tweener : Tween
    {
        internal Func<Num.Vector4> getter;
        internal Action<Num.Vector4> setter;
        internal Num.Vector4 v4Start, v4End;
        internal bool bShortestAngles;

        internal override void Begin()
        {
            v4Start = getter();
            if (bRelative)
            {
                v4End += v4Start;
            }
            if (bShortestAngles)
            {
                Num.Vector4 d = v4End - v4Start;
                v4End = v4Start + new Num.Vector4(Shortest(d.X), Shortest(d.Y), Shortest(d.Z), 0);
            }
            if (bSpeedBased)
            {
                fDuration = fDuration > 0 ? Num.Vector4.Distance(v4Start, v4End) / fDuration : 0;
            }
        }

        static float Shortest(float fAngle)
        {
            fAngle = ((fAngle + 180) % 360 + 360) % 360 - 180;
            return fAngle;
        }

        internal override void Apply(float fPart)
        {
            float e = fPart;
            if (ease == Ease.OutQuad)
            {
                e = fPart * (2 - fPart);
            }
            else if (ease == Ease.InOutQuad)
            {
                e = fPart < 0.5f ? 2 * fPart * fPart : 1 - 2 * (1 - fPart) * (1 - fPart);
            }
            setter(Num.Vector4.Lerp(v4Start, v4End, e));
        }
    }

    /// <summary>
    /// Moves the target's local position about where it began, by up to the strength, changing direction
    /// vibrato times over the duration, and ends where it began.
    /// </summary>
    public class Shaker : Tweener
    {
        internal float fStrength;
        internal int nVibrato;
        internal bool bSnapping, bFadeOut;
        int nLastTurn = -1;
        Num.Vector4 v4Offset;

        internal override void Apply(float fPart)
        {
            int nTurn = (int)(fPart * nVibrato);
            if (fPart >= 1)
            {
                v4Offset = Num.Vector4.Zero;
            }
            else if (nTurn != nLastTurn)
            {
                nLastTurn = nTurn;
                float fAngle = UnityEngine.Random.Range(0f, 360f) * Mathf.Deg2Rad;
                float fSize = fStrength * (bFadeOut ? 1 - fPart : 1);
                v4Offset = new Num.Vector4((float)Math.Cos(fAngle) * fSize, (float)Math.Sin(fAngle) * fSize, 0, 0);
                if (bSnapping)
                {
                    v4Offset = new Num.Vector4((float)Math.Round(v4Offset.X), (float)Math.Round(v4Offset.Y), 0, 0);
                }
            }
            setter(v4Start + v4Offset);
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> lstTweens = new List<KeyValuePair<float, Tween>>();
        float fLastAppend;

        public Sequence Append(Tween t)
        {
            fLastAppend = fDuration;
            return Insert(fDuration, t);
        }

        public Sequence Join(Tween t) { return Insert(fLastAppend, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.lstTweens.Remove(t);
            lstTweens.Add(new KeyValuePair<float, Tween>(atPosition, t));
            fDuration = Math.Max(fDuration, atPosition + t.FullDuration);
            return this;
        }

        public float Duration() { return FullDuration; }

        internal override void Apply(float fPart)
        {
            float fTime = fPart * fDuration;
            foreach (KeyValuePair<float, Tween> pair in lstTweens)
            {
                if (fTime >= pair.Key || pair.Value.bBegun)
                {
                    pair.Value.Goto(Math.Clamp(fTime - pair.Key, 0, pair.Value.FullDuration));
                }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> lstTweens = new List<Tween>();

        /// <summary>
        /// Does nothing in this stub and ignores all three settings. In DOTween, Init sets up the
        /// engine and applies them.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
        }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(null, () => V4(getter()), v => setter(new Vector3(v.X, v.Y, v.Z)), V4(endValue), duration);
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            lstTweens.Add(s);
            return s;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            lstTweens.Add(t);
            return t;
        }

        internal static Tweener Add(object target, Func<Num.Vector4> getter, Action<Num.Vector4> setter, Num.Vector4 v4End, float duration)
        {
            return Add(new Tweener { target = target, getter = getter, setter = setter, v4End = v4End, fDuration = duration });
        }

        internal static Num.Vector4 V4(Vector3 v) { return new Num.Vector4(v.x, v.y, v.z, 0); }

        /// <summary>
        /// Runs each frame after the scripts' Update; a tween whose target was destroyed is dropped.
        /// </summary>
        internal static void Update(float dt)
        {
            foreach (Tween t in lstTweens.ToArray())
            {
                if (t.bKilled || (t.target is UnityEngine.Object o && o.bDestroyed) || t.Step(dt))
                {
                    lstTweens.Remove(t);
                }
            }
        }

        internal static int Kill(object target)
        {
            List<Tween> lst = lstTweens.FindAll(t => t.target == target);
            foreach (Tween t in lst)
            {
                t.bKilled = true;
                lstTweens.Remove(t);
            }
            return lst.Count;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, () => DOTween.V4(target.position), v => target.position = new Vector3(v.X, v.Y, v.Z), DOTween.V4(endValue), duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, () => new Num.Vector4(target.position.x, 0, 0, 0), v => target.position = new Vector3(v.X, target.position.y, target.position.z), new Num.Vector4(endValue, 0, 0, 0), duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, () => new Num.Vector4(target.position.y, 0, 0, 0), v => target.position = new Vector3(target.position.x, v.X, target.position.z), new Num.Vector4(endValue, 0, 0, 0), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, () => DOTween.V4(target.localPosition), v => target.localPosition = new Vector3(v.X, v.Y, v.Z), DOTween.V4(endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, () => new Num.Vector4(target.localScale.y, 0, 0, 0), v => target.localScale = new Vector3(target.localScale.x, v.X, target.localScale.z), new Num.Vector4(endValue, 0, 0, 0), duration);
        }

        /// <summary>
        /// Turns by the shortest way to the end angles.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener t = DOTween.Add(target, () => DOTween.V4(target.eulerAngles), v => target.rotation = Quaternion.Euler(v.X, v.Y, v.Z), DOTween.V4(endValue), duration);
            t.bShortestAngles = true;
            return t;
        }

        public static Tweener DORotate(this Rigidbody2D target, float endValue, float duration)
        {
            return DOTween.Add(target, () => new Num.Vector4(target.rotation, 0, 0, 0), v => target.rotation = v.X, new Num.Vector4(endValue, 0, 0, 0), duration);
        }

        /// <summary>
        /// randomness is ignored here: each turn picks a fully random direction in the x, y plane.
        /// DOTween uses randomness to limit how far the direction changes between shakes.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            return DOTween.Add(new Shaker { target = target, getter = () => DOTween.V4(target.localPosition), setter = v => target.localPosition = new Vector3(v.X, v.Y, v.Z), fDuration = duration, fStrength = strength, nVibrato = vibrato, bSnapping = snapping, bFadeOut = fadeOut, ease = Ease.Linear });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.Add(target, () => new Num.Vector4(target.color.r, target.color.g, target.color.b, target.color.a), v => target.color = new Color(v.X, v.Y, v.Z, v.W), new Num.Vector4(endValue.r, endValue.g, endValue.b, endValue.a), duration);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.Add(target, () => new Num.Vector4(target.volume, 0, 0, 0), v => target.volume = v.X, new Num.Vector4(endValue, 0, 0, 0), duration);
        }

        /// <summary>
        /// complete is ignored: tweens are only killed. In DOTween, complete true first sends them
        /// to their end state.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.bRelative = true;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.nLoops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.fDelay = delay;
            return t;
        }

        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            t.bSpeedBased = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
