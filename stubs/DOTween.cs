// Stand-in for DOTween (DG.Tweening): tweens that interpolate from the value found at their first
// frame to their end value, advanced once a frame by the engine (never at creation), with the
// eases, callbacks and kills that the game uses.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear, InQuint, OutQuint, OutCubic }
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum SpiralMode { ExpandThenContract }

    public class Tween
    {
        internal object target;
        internal string signature;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal bool killed;
        internal Tween parent;
        /// <summary>Made again and again by its own callbacks (a pulse); a run does not wait for it.</summary>
        internal bool looping;
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Tween completing;
        static bool completingLoops;

        /// <summary>
        /// Tweens move only once Init has hooked Update into Engine. Without that call they never
        /// advance, while DOTween initializes itself on the first tween.
        /// </summary>
        public static void Init() { Engine.TweenUpdate = Update; }

        public static int KillAll()
        {
            int n = tweens.Count;
            foreach (Tween t in tweens) t.killed = true;
            tweens.Clear();
            return n;
        }

        public static int Kill(object target)
        {
            List<Tween> found = tweens.Where(t => t.target == target).ToList();
            foreach (Tween t in found) { t.killed = true; tweens.Remove(t); }
            return found.Count;
        }

        public static bool IsTweening(object target) => tweens.Any(t => t.target == target);

        /// <summary>True while some tween is still on its way to an end (pulses aside).</summary>
        public static bool IsBusy => tweens.Any(t => !t.looping);

        internal static Tween To(object target, string kind, object end, float duration, Func<Action<float>> begin)
        {
            Tween t = new Tween { target = target, duration = duration, begin = begin, parent = completing };
            t.signature = kind + "|" + target.GetHashCode() + "|" + end;
            if (completing != null && (completing.looping || completingLoops || completing.parent?.signature == t.signature))
            {
                t.looping = true;
                completingLoops = true;
            }
            tweens.Add(t);
            return t;
        }

        static float Eased(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1f - (float)Math.Pow(1f - t, 5);
                case Ease.OutCubic: return 1f - (float)Math.Pow(1f - t, 3);
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToList())
            {
                if (t.killed) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.killed = true; tweens.Remove(t); continue; }
                if (t.apply == null) t.apply = t.begin();
                t.elapsed += Time.deltaTime;
                float p = t.duration <= 0f ? 1f : Math.Min(1f, t.elapsed / t.duration);
                t.apply(p >= 1f ? 1f : Eased(t.ease, p));
                if (p < 1f) continue;
                tweens.Remove(t);
                t.killed = true;
                completing = t;
                completingLoops = false;
                if (t.onComplete != null) Engine.Guard(() => t.onComplete());
                completing = null;
            }
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float t) => t >= 1f ? b : a + (b - a) * t;

        static Tween Fade(object target, float end, float duration, Func<Color> get, Action<Color> set) =>
            DOTween.To(target, "fade", end, duration, () =>
            {
                float from = get().a;
                return t => { Color c = get(); c.a = Lerp(from, end, t); set(c); };
            });

        static Tween Tint(object target, Color end, float duration, Func<Color> get, Action<Color> set) =>
            DOTween.To(target, "color", end, duration, () =>
            {
                Color from = get();
                return t => set(Color.Lerp(from, end, t));
            });

        public static Tween DOFade(this Graphic g, float end, float duration) => Fade(g, end, duration, () => g.color, c => g.color = c);
        public static Tween DOFade(this SpriteRenderer r, float end, float duration) => Fade(r, end, duration, () => r.color, c => r.color = c);
        public static Tween DOFade(this Material m, float end, float duration) => Fade(m, end, duration, () => m.color, c => m.color = c);
        public static Tween DOColor(this Graphic g, Color end, float duration) => Tint(g, end, duration, () => g.color, c => g.color = c);
        public static Tween DOColor(this SpriteRenderer r, Color end, float duration) => Tint(r, end, duration, () => r.color, c => r.color = c);
        public static Tween DOColor(this Material m, Color end, float duration) => Tint(m, end, duration, () => m.color, c => m.color = c);

        public static Tween DOFade(this CanvasGroup g, float end, float duration) =>
            DOTween.To(g, "alpha", end, duration, () => { float from = g.alpha; return t => g.alpha = Lerp(from, end, t); });

        static Tween Vector(Transform target, string kind, Vector3 end, float duration, Func<Vector3> get, Action<Vector3> set) =>
            DOTween.To(target, kind, end, duration, () =>
            {
                Vector3 from = get();
                return t => set(Vector3.Lerp(from, end, t));
            });

        public static Tween DOScale(this Transform tr, float end, float duration) =>
            Vector(tr, "scale", new Vector3(end, end, end), duration, () => tr.localScale, v => tr.localScale = v);
        public static Tween DOScaleX(this Transform tr, float end, float duration) =>
            DOTween.To(tr, "scaleX", end, duration, () => { float from = tr.localScale.x; return t => tr.localScale = new Vector3(Lerp(from, end, t), tr.localScale.y, tr.localScale.z); });
        public static Tween DOScaleY(this Transform tr, float end, float duration) =>
            DOTween.To(tr, "scaleY", end, duration, () => { float from = tr.localScale.y; return t => tr.localScale = new Vector3(tr.localScale.x, Lerp(from, end, t), tr.localScale.z); });
        /// <summary>
        /// snapping is ignored, here and in DOAnchorPos. DOTween rounds each value to a whole
        /// number when it is true.
        /// </summary>
        public static Tween DOMove(this Transform tr, Vector3 end, float duration, bool snapping = false) =>
            Vector(tr, "move", end, duration, () => tr.position, v => tr.position = v);
        public static Tween DOMoveX(this Transform tr, float end, float duration) =>
            DOTween.To(tr, "moveX", end, duration, () => { float from = tr.position.x; return t => tr.position = new Vector3(Lerp(from, end, t), tr.position.y, tr.position.z); });
        public static Tween DOMoveY(this Transform tr, float end, float duration) =>
            DOTween.To(tr, "moveY", end, duration, () => { float from = tr.position.y; return t => tr.position = new Vector3(tr.position.x, Lerp(from, end, t), tr.position.z); });
        public static Tween DOLocalMoveZ(this Transform tr, float end, float duration) =>
            DOTween.To(tr, "moveZ", end, duration, () => { float from = tr.localPosition.z; return t => tr.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y, Lerp(from, end, t)); });

        public static Tween DORotate(this Transform tr, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.To(tr, "rotate", end, duration, () =>
            {
                Vector3 from = tr.eulerAngles;
                Vector3 to = mode == RotateMode.LocalAxisAdd ? from + end : end;
                // The Euler angles are interpolated one by one, so a turn from 350 to 10 degrees
                // passes 180 at t = 0.5 and runs the long way. DOTween's Fast mode takes the
                // shortest way round.
                return t => tr.eulerAngles = Vector3.Lerp(from, to, t);
            });

        /// <summary>Shakes the scale by the punch, dying away, and ends on the scale it started from.</summary>
        public static Tween DOPunchScale(this Transform tr, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            DOTween.To(tr, "punch", punch, duration, () =>
            {
                Vector3 from = tr.localScale;
                // elasticity is ignored: the shake is vibrato + 1 half waves of a sine fading
                // linearly to zero. DOTween uses elasticity to set how far the scale swings back
                // past its start.
                return t => tr.localScale = from + punch * (Mathf.Sin(t * Mathf.PI * (vibrato + 1)) * (1f - t));
            });

        /// <summary>Circles round the start about the axis, widening then narrowing, and ends where it began.</summary>
        public static Tween DOSpiral(this Transform tr, float duration, Vector3? axis = null, SpiralMode mode = SpiralMode.ExpandThenContract, float speed = 1f, float frequency = 10f, float depth = 0f) =>
            DOTween.To(tr, "spiral", duration, duration, () =>
            {
                Vector3 from = tr.position;
                float turn = (axis ?? Vector3.forward).z < 0 ? -1f : 1f;
                return t =>
                {
                    float radius = speed * Mathf.Sin(t * Mathf.PI);
                    float angle = turn * frequency * 2f * Mathf.PI * t;
                    tr.position = t >= 1f ? from : from + new Vector3(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle), depth * Mathf.Sin(t * Mathf.PI));
                };
            });

        public static Tween DOAnchorPos(this RectTransform rt, Vector2 end, float duration, bool snapping = false) =>
            DOTween.To(rt, "anchor", end, duration, () => { Vector2 from = rt.anchoredPosition; return t => rt.anchoredPosition = Vector3.Lerp(from, end, t); });
        public static Tween DOAnchorPosX(this RectTransform rt, float end, float duration) =>
            DOTween.To(rt, "anchorX", end, duration, () => { float from = rt.anchoredPosition.x; return t => rt.anchoredPosition = new Vector2(Lerp(from, end, t), rt.anchoredPosition.y); });
        public static Tween DOAnchorPosY(this RectTransform rt, float end, float duration) =>
            DOTween.To(rt, "anchorY", end, duration, () => { float from = rt.anchoredPosition.y; return t => rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, Lerp(from, end, t)); });
        public static Tween DOSizeDelta(this RectTransform rt, Vector2 end, float duration) =>
            DOTween.To(rt, "size", end, duration, () => { Vector2 from = rt.sizeDelta; return t => rt.sizeDelta = Vector3.Lerp(from, end, t); });

        /// <summary>
        /// complete is ignored: the tweens are dropped where they stand and their OnComplete never
        /// runs, unlike DOTween, which first sends them to their end when complete is true.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target);
    }
}
