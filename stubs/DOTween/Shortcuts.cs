// Small working replacement of DOTween's shortcuts (DG.Tweening.ShortcutExtensions and the UI and
// audio modules' ones) that the scripts call.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Make(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            DOTween.Live(new Tweener { target = target, get = get, set = set, end = end, duration = duration });

        static Tweener Make(object target, Func<float> get, Action<float> set, float end, float duration) =>
            Make(target, () => new Vector3(get(), 0, 0), v => set(v.x), new Vector3(end, 0, 0), duration);

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            Tweener tween = Make(t, () => t.position, v => t.position = v, endValue, duration);
            tween.snapping = snapping;
            return tween;
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            Make(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), endValue, duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            Make(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue, duration);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            Make(t, () => t.localScale.y, y => t.localScale.y = y, endValue, duration);

        /// <summary>Turns the short way round to the end angles.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            Tweener tween = Make(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);
            tween.angles = true;
            return tween;
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
        {
            Tweener tween = Make(t, () => t.localRotation.eulerAngles, v => t.localRotation = Quaternion.Euler(v), endValue, duration);
            tween.angles = true;
            return tween;
        }

        /// <summary>Moves to endValue while rising and falling jumpPower, numJumps times.</summary>
        public static Tweener DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Tweener tween = Make(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
            tween.jumpPower = jumpPower;
            tween.jumps = numJumps;
            return tween;
        }

        /// <summary>Sends every live tween of this target to its end and drops it.</summary>
        public static int DOComplete(this Transform t)
        {
            var tweens = DOTween.Updater().tweens;
            int n = 0;
            foreach (var tween in tweens.ToArray())
                if (tween.target == t)
                {
                    tween.Goto(tween.Full);
                    tweens.Remove(tween);
                    n++;
                }
            return n;
        }

        public static Tweener DOIntensity(this Light l, float endValue, float duration) =>
            Make(l, () => l.intensity, i => l.intensity = i, endValue, duration);

        public static Tweener DOFade(this AudioSource a, float endValue, float duration) =>
            Make(a, () => a.volume, v => a.volume = v, endValue, duration);

        public static Tweener DOFade(this Text text, float endValue, float duration) =>
            Make(text, () => text.color.a, a => text.color.a = a, endValue, duration);
    }
}
