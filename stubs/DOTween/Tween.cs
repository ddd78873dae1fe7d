// Small working replacement of DOTween (DG.Tweening) for the members the scripts call: linear
// tweens, sequences, loops, relative ends, and one hidden updater object that advances them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public abstract class Tween
    {
        internal const float Eps = 1e-4f;
        internal object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, started;

        /// <summary>Drops the tween where it stands.</summary>
        public void Kill() => DOTween.Updater().tweens.Remove(this);

        internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Takes the start value.</summary>
        internal abstract void Begin();

        /// <summary>Sets the target to its value at this time within one cycle.</summary>
        internal abstract void Apply(float local);

        internal void Goto(float t)
        {
            if (!started) { started = true; Begin(); }
            int cycle = loops < 0 ? 0 : loops - 1;
            float local = duration;
            if (t < Full - Eps && duration > 0)
            {
                cycle = (int)(t / duration);
                local = t - cycle * duration;
            }
            Apply(loopType == LoopType.Yoyo && cycle % 2 == 1 ? duration - local : local);
        }

        /// <summary>Returns true when the tween has finished.</summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            Goto(elapsed);
            return elapsed >= Full - Eps;
        }
    }

    public class Tweener : Tween
    {
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 end, from, to;
        internal bool snapping, angles;
        internal float jumpPower;
        internal int jumps;

        internal override void Begin()
        {
            from = get();
            to = relative ? from + end : end;
            if (angles) to = from + new Vector3(Mathf.DeltaAngle(from.x, to.x), Mathf.DeltaAngle(from.y, to.y), Mathf.DeltaAngle(from.z, to.z));
        }

        /// <summary>
        /// Eases linearly, whereas DOTween's default ease is OutQuad.
        /// </summary>
        internal override void Apply(float local)
        {
            float p = duration > 0 ? Math.Min(local / duration, 1) : 1;
            Vector3 v = from + (to - from) * p;
            float f = p * jumps % 1;
            v.y += 4 * jumpPower * f * (1 - f);
            if (snapping) v = new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
            set(v);
        }
    }

    public class Sequence : Tween
    {
        class Entry
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Entry> entries = new List<Entry>();
        float lastAt;

        Sequence Place(float at, Tween tween, TweenCallback callback = null, bool first = false)
        {
            if (tween != null)
            {
                DOTween.Updater().tweens.Remove(tween);
                lastAt = at;
                duration = Math.Max(duration, at + tween.Full);
            }
            int i = first ? 0 : entries.FindIndex(e => e.at > at);
            entries.Insert(i < 0 ? entries.Count : i, new Entry { at = at, tween = tween, callback = callback });
            return this;
        }

        public Sequence Append(Tween t) => Place(duration, t);
        public Sequence Join(Tween t) => Place(lastAt, t);
        public Sequence Insert(float atPosition, Tween t) => Place(atPosition, t);
        public Sequence AppendCallback(TweenCallback callback) => Place(duration, null, callback);
        public Sequence PrependCallback(TweenCallback callback) => Place(0, null, callback, true);

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            foreach (var e in entries) e.at += interval;
            lastAt += interval;
            duration += interval;
            return this;
        }

        /// <summary>One cycle.</summary>
        public float Duration() => duration;

        internal override void Begin() { }

        /// <summary>Starts each nested tween when first reached and fires each callback once as it is passed.</summary>
        internal override void Apply(float local)
        {
            foreach (var e in entries.ToArray())
            {
                bool reached = local + Eps >= e.at;
                if (e.callback != null)
                {
                    // The callback is removed once it fires, so a looping sequence runs it only on
                    // its first pass, whereas DOTween fires it on every loop.
                    if (reached) { entries.Remove(e); e.callback(); }
                }
                else if (reached || e.tween.started)
                    e.tween.Goto(Mathf.Clamp(local - e.at, 0, e.tween.Full));
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }
    }

    public static class DOTween
    {
        static Updater updater;
        internal static bool useSafeMode = true;
        internal static LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly;

        /// <summary>
        /// recycleAllByDefault is ignored here. DOTween returns an IDOTweenInit for chaining
        /// settings, while this stub returns nothing.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            DOTween.useSafeMode = useSafeMode ?? DOTween.useSafeMode;
            DOTween.logBehaviour = logBehaviour ?? DOTween.logBehaviour;
        }

        public static Sequence Sequence() => Live(new Sequence());

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
            Live(new Tweener { get = getter, set = setter, end = endValue, duration = duration });

        internal static T Live<T>(T t) where T : Tween
        {
            Updater().tweens.Add(t);
            return t;
        }

        /// <summary>The hidden object whose Update advances the live tweens; it survives level loads.</summary>
        internal static Updater Updater()
        {
            if (!updater)
            {
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<Updater>();
            }
            return updater;
        }
    }

    class Updater : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                try
                {
                    if (tweens.Contains(t) && t.Advance(Time.deltaTime)) tweens.Remove(t);
                }
                catch (Exception e) when (DOTween.useSafeMode)
                {
                    tweens.Remove(t);
                    Debug.Log("DOTween safe mode: " + e.Message);
                }
            }
        }
    }
}
