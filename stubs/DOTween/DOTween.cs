// Stand-in for DOTween (DG.Tweening): a small working tween engine with the shortcuts, settings and
// controls the game calls. Tweens are advanced each frame by a hidden "[DOTween]" object (Core.DOTweenComponent).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    /// <summary>
    /// Only the eases the game uses are declared, so their numbers differ from DOTween's Ease,
    /// which also has OutSine, InQuad and more in between; an ease stored as a number resolves
    /// differently here.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutQuad, InOutQuad, OutQuart, InExpo, InBack, OutBack, OutBounce }
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// DOTween also has WorldAxisAdd before LocalAxisAdd, so LocalAxisAdd is 2 here and 3 there.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }
    public delegate void TweenCallback();

    /// <summary>A running tween: start values are read when it starts (first frame after its delay),
    /// then the eased progress of each loop is applied; at the end OnComplete runs and the tween is killed.</summary>
    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1, loop;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal bool playing = true, killed, started, relative, speedBased;
        internal TweenCallback onComplete;
        internal Action startup;
        internal Action<float> apply;

        public void Play() { playing = true; }
        public void Pause() { playing = false; }

        /// <summary>complete: first sends it to its end and runs OnComplete (not for infinite loops).</summary>
        public void Kill(bool complete = false)
        {
            if (killed) return;
            killed = true;
            if (complete && loops != -1)
            {
                Start();
                Set(loops - 1, 1);
                if (onComplete != null) onComplete();
            }
        }

        void Start()
        {
            if (started) return;
            started = true;
            if (startup != null) startup();
        }

        void Set(int loopIndex, float x)
        {
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) x = 1 - x;
            apply(curve != null ? curve.Evaluate(x) : EaseManager.Evaluate(ease, x));
        }

        internal void Step(float dt)
        {
            if (killed) return;
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            if (!playing) return;
            Start();
            elapsed += dt;
            while (elapsed >= duration)
            {
                if (loops != -1 && loop + 1 >= loops) { Kill(true); return; }
                loop++;
                if (duration <= 0) { elapsed = 0; break; }
                elapsed -= duration;
            }
            Set(loop, duration > 0 ? elapsed / duration : 1);
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.curve = curve; return t; }
        /// <summary>loops -1: infinite.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        /// <summary>The duration given to the shortcut becomes units per second.</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        internal static Tweener Add(object target, float duration, Action startup, Action<float> apply)
        {
            Tweener t = new Tweener { target = target, duration = duration, startup = startup, apply = apply };
            DOTweenComponent.Add(t);
            return t;
        }

        /// <summary>Tweens one float from its value at start to end (plus start when relative).</summary>
        internal static Tweener To(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            float from = 0, to = 0;
            Tweener t = null;
            t = Add(target, duration, () =>
            {
                from = get();
                to = t.relative ? from + end : end;
                if (t.speedBased) t.duration = Mathf.Abs(to - from) / duration;
            }, p => set(from + (to - from) * p));
            return t;
        }

        internal static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            Tweener t = null;
            t = Add(target, duration, () =>
            {
                from = get();
                to = t.relative ? from + end : end;
                if (t.speedBased) t.duration = Vector3.Distance(from, to) / duration;
            }, p => set(from + (to - from) * p));
            return t;
        }

        static Tweener To(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            Color from = Color.white;
            // SetRelative and SetSpeedBased are ignored for colors here; in DOTween a relative
            // color tween adds the end color to the start color.
            return Add(target, duration, () => from = get(),
                p => set(new Color(from.r + (end.r - from.r) * p, from.g + (end.g - from.g) * p, from.b + (end.b - from.b) * p, from.a + (end.a - from.a) * p)));
        }

        static Tweener Fade(object target, Func<Color> get, Action<Color> set, float end, float duration)
        {
            // RGB is read once at creation and written back every frame, so color changes made
            // elsewhere during the fade are overwritten; DOTween's fades tween only alpha and keep
            // the current RGB.
            Color c = get();
            c.a = end;
            return To(target, get, set, c, duration);
        }

        // Transform: moves (one-axis moves leave the other axes as they are each frame)
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.position.y, v => { Vector3 p = target.position; p.y = v; target.position = p; }, endValue, duration);
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.x, v => { Vector3 p = target.localPosition; p.x = v; target.localPosition = p; }, endValue, duration);
        }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localPosition.y, v => { Vector3 p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // Transform: rotations
        /// <summary>Fast: the shortest way to the world rotation endValue (Euler angles).</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, false, endValue, duration, mode);
        }
        /// <summary>Fast: shortest way; FastBeyond360: every degree from the current angles to endValue;
        /// LocalAxisAdd: endValue is turned about the local axes on top of the start rotation.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, true, endValue, duration, mode);
        }
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            // The direction comes from the position at this call, while DOTween works it out when
            // the tween starts.
            return target.DORotate(Quaternion.LookRotation(towards - target.position).eulerAngles, duration);
        }

        static Tweener Rotate(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 from = Vector3.zero, to = endValue;
            Quaternion start = Quaternion.identity;
            // SetRelative has no effect on rotations here, whereas DOTween adds a relative end
            // rotation to the start rotation.
            return Add(target, duration, () =>
            {
                start = local ? target.localRotation : target.rotation;
                from = local ? target.localEulerAngles : target.eulerAngles;
                if (mode == RotateMode.Fast)
                    to = from + new Vector3(Delta(from.x, endValue.x), Delta(from.y, endValue.y), Delta(from.z, endValue.z));
            }, p =>
            {
                if (mode == RotateMode.LocalAxisAdd) target.localRotation = start * Quaternion.Euler(endValue * p);
                else if (local) target.localEulerAngles = from + (to - from) * p;
                else target.eulerAngles = from + (to - from) * p;
            });
        }

        static float Delta(float a, float b)
        {
            float d = (b - a) % 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        // Shakes: the local position jumps vibrato times a second inside strength, fading, and ends where it began
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10)
        {
            return target.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato);
        }
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false)
        {
            // In both position shakes randomness and snapping are ignored and each axis gets its
            // own random offset, while DOTween uses randomness to vary the shake direction and
            // snapping to round positions to whole numbers.
            return Shake(target, target, duration, strength, vibrato);
        }
        public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
        {
            return Shake(target, target.transform, duration, strength, vibrato);
        }

        static Tweener Shake(object target, Transform tr, float duration, Vector3 strength, int vibrato)
        {
            Vector3 from = Vector3.zero;
            Vector3[] points = ShakeOptions.Points(strength, Mathf.Max(2, (int)(vibrato * duration)));
            return Add(target, duration, () => from = tr.localPosition, p =>
            {
                float f = p * (points.Length - 1);
                int i = Mathf.Min((int)f, points.Length - 2);
                tr.localPosition = from + points[i] + (points[i + 1] - points[i]) * (f - i);
            }).SetEase(Ease.Linear);
        }

        // UI and materials
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(target, () => target.anchoredPosition.y, v => { Vector2 p = target.anchoredPosition; p.y = v; target.anchoredPosition = p; }, endValue, duration);
        }
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return To(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration);
        }
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }
        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, () => target.color, c => target.color = c, endValue, duration);
        }
        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return To(target, () => target.color, c => target.color = c, endValue, duration);
        }
        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            return To(target, () => target.GetColor(property), c => target.SetColor(property, c), endValue, duration);
        }

        /// <summary>Kills every tween whose target is this component (complete: sent to its end first).</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenComponent.Kill(target, complete);
        }
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The hidden object that advances every live tween by Time.deltaTime each frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            instance.tweens.Add(t);
        }

        internal static int Kill(object target, bool complete)
        {
            if (instance == null) return 0;
            int n = 0;
            foreach (Tween t in instance.tweens.ToArray())
                if (!t.killed && t.target == target) { t.Kill(complete); n++; }
            return n;
        }

        void Update()
        {
            float dt = Time.deltaTime;
            // tweens made during this pass start next frame
            for (int i = 0, n = tweens.Count; i < n; i++) tweens[i].Step(dt);
            tweens.RemoveAll(t => t.killed);
        }
    }
}

namespace DG.Tweening.Core.Easing
{
    /// <summary>Robert Penner's easing equations for the eases the game uses; x is 0..1.</summary>
    public static class EaseManager
    {
        public static float Evaluate(Ease ease, float x)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return 1 - Mathf.Cos(x * Mathf.PI / 2);
                case Ease.InOutQuad: return x < 0.5f ? 2 * x * x : -1 + (4 - 2 * x) * x;
                case Ease.OutQuart: return 1 - Mathf.Pow(1 - x, 4);
                case Ease.InExpo: return x == 0 ? 0 : Mathf.Pow(2, 10 * (x - 1));
                case Ease.InBack: return x * x * ((s + 1) * x - s);
                case Ease.OutBack: x -= 1; return x * x * ((s + 1) * x + s) + 1;
                case Ease.OutBounce:
                    if (x < 1 / 2.75f) return 7.5625f * x * x;
                    if (x < 2 / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
                    if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
                    x -= 2.625f / 2.75f; return 7.5625f * x * x + 0.984375f;
                default: return -x * (x - 2); // OutQuad, DOTween's default
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>The offsets a position shake passes through: random inside strength, fading to zero.</summary>
    internal static class ShakeOptions
    {
        internal static Vector3[] Points(Vector3 strength, int count)
        {
            Vector3[] points = new Vector3[count + 1];
            for (int i = 1; i < count; i++)
            {
                float fade = 1 - (float)i / count;
                points[i] = new Vector3(strength.x * R(), strength.y * R(), strength.z * R()) * fade;
            }
            return points;
        }

        static float R() { return UnityEngine.Random.Range(-1f, 1f); }
    }
}
