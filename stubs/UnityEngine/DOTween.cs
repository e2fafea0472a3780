// Stand-in of DOTween (DG.Tweening) and its DOTweenAnimation component: tweens and sequences advance with
// the engine's frames, linearly whatever their ease, with delay, id, callbacks, complete, restart, rewind
// and playing backwards. Not DOTween's code.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce }

    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class Tween
    {
        public float timeScale = 1;
        internal float duration, delay, delayLeft, position;
        internal object id;
        internal Ease ease;
        internal bool autoKill = true, isBackwards, playing = true, started;
        internal TweenCallback onComplete;
        readonly Action begin;
        readonly Action<float> set;

        internal Tween(float duration, Action begin = null, Action<float> set = null)
        {
            this.duration = duration;
            this.begin = begin;
            this.set = set;
            DOTween.tweens.Add(this);
        }

        internal virtual void start() { started = true; begin?.Invoke(); }
        internal virtual void apply(float pos) => set?.Invoke(duration > 0 ? pos / duration : 1);

        internal void goTo(float pos)
        {
            if (!started) start();
            position = Mathf.Clamp(pos, 0, duration);
            apply(position);
        }

        internal void update(float dt)
        {
            if (!playing) return;
            dt *= timeScale;
            if (isBackwards)
            {
                goTo(position - dt);
                if (position <= 0) playing = false;
                return;
            }
            if (delayLeft > 0) { delayLeft -= dt; if (delayLeft > 0) return; dt = -delayLeft; delayLeft = 0; }
            goTo(position + dt);
            if (position >= duration) finish();
        }

        internal void finish()
        {
            playing = false;
            onComplete?.Invoke();
            if (autoKill) DOTween.tweens.Remove(this);
        }

        public void Play() { playing = true; }
        public void PlayForward() { isBackwards = false; playing = true; }
        public void PlayBackwards() { isBackwards = true; playing = true; }
        public void Complete() { goTo(duration); finish(); }
        public void Rewind() { goTo(0); delayLeft = delay; playing = false; }

        public void Restart()
        {
            if (!DOTween.tweens.Contains(this)) DOTween.tweens.Add(this);
            isBackwards = false;
            delayLeft = delay;
            goTo(0);
            playing = true;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(float duration, Action begin, Action<float> set) : base(duration, begin, set) { }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> children = new List<(float, Tween)>();
        internal Sequence() : base(0) { }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            t.playing = false;
            children.Add((duration + t.delay, t));
            duration += t.delay + t.duration;
            return this;
        }

        public Sequence AppendInterval(float interval) { duration += interval; return this; }

        internal override void start() { started = true; }

        internal override void apply(float pos)
        {
            foreach (var (at, t) in children)
            {
                float before = t.position;
                if (pos >= at || t.started) t.goTo(pos - at);
                if (before < t.duration && t.position >= t.duration) t.onComplete?.Invoke();
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(duration, () => from = getter(), f => setter(from + (endValue - from) * f));
        }

        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            // Only ids are compared and withCallbacks is ignored, unlike DOTween, which also
            // matches tweens by their target.
            var found = tweens.Where(t => Equals(t.id, targetOrId)).ToList();
            found.ForEach(t => t.Complete());
            return found.Count;
        }

        internal static void update(float dt)
        {
            foreach (var t in tweens.ToList()) UnityEngine.Engine.guard(() => t.update(dt));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = t.delayLeft = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(duration, () => from = target.position, f => { if (target) target.position = Vector3.Lerp(from, endValue, f); });
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration)
        {
            Vector3 from = Vector3.one;
            // Makes one half-sine bump out and back, unlike DOTween's punch, which vibrates around
            // the start scale.
            return new Tweener(duration, () => from = target.localScale, f => { if (target) target.localScale = from + punch * Mathf.Sin(f * (float)Math.PI); });
        }

        public static Tweener DOFade(this TMP_Text target, float endValue, float duration)
        {
            float from = 1;
            return new Tweener(duration, () => from = target.color.a, f => { if (target) { var c = target.color; c.a = from + (endValue - from) * f; target.color = c; } });
        }
    }

    // The editor-configured tween component: its tween runs for its duration and calls onComplete at its end.
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1;
        public float delay;
        public bool autoPlay = true;
        public bool autoKill;
        public string id = "";
        public UnityEvent onComplete = new UnityEvent();
        public Tween tween;

        void Awake()
        {
            // This tween changes no value, unlike DOTween's component, which animates the target
            // and property set in the editor.
            tween = new Tweener(duration, null, null).SetDelay(delay).SetId(id).SetAutoKill(autoKill).OnComplete(() => onComplete.Invoke());
            tween.playing = autoPlay;
        }

        public void DOPlay() => tween.Play();
        public void DOPlayForward() => tween.PlayForward();
        public void DOPlayBackwards() => tween.PlayBackwards();
        public void DORewind() => tween.Rewind();
        public void DORestart() => tween.Restart();
        public void DOComplete() => tween.Complete();
    }
}
