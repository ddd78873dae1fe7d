// Stand-in for Unity's UI (UnityEngine.UI): a Graphic with a colour and a canvas alpha that
// CrossFadeAlpha moves evenly in the Graphic's own Update; Text and Image. Nothing is drawn.
using UnityEngine;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        internal float alpha = 1;
        public float GetAlpha() => alpha;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
        float fadeFrom, fadeTo, fadeLength, fadeTime = -1;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = canvasRenderer.alpha;
            fadeTo = alpha;
            fadeLength = duration;
            fadeTime = 0;
        }

        void Update()
        {
            if (fadeTime < 0) return;
            fadeTime += Time.deltaTime;
            bool done = fadeTime + 1e-4f >= fadeLength;
            canvasRenderer.alpha = done ? fadeTo : Mathf.Lerp(fadeFrom, fadeTo, fadeTime / fadeLength);
            if (done) fadeTime = -1;
        }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic { }
}
