// Stand-in for the Unity engine, written from the scripts' use: UI graphics, text and buttons.
// Nothing is drawn; colours, renderer alpha and cross-fades are kept as values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        float alpha = 1;

        public void SetAlpha(float alpha) => this.alpha = alpha;

        public float GetAlpha() => alpha;

        public override string ToString() => $"alpha {alpha:0.00}";
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        internal class Fade
        {
            public CanvasRenderer renderer;
            public float from, to, duration, elapsed;
            public bool ignoreTimeScale;
        }

        internal static readonly List<Fade> fades = new List<Fade>();

        public Color color = Color.white;
        public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();

        // Moves the renderer's alpha to alpha over duration seconds, from the next frames on.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fades.RemoveAll(f => f.renderer == canvasRenderer);
            fades.Add(new Fade { renderer = canvasRenderer, from = canvasRenderer.GetAlpha(), to = alpha, duration = duration, ignoreTimeScale = ignoreTimeScale });
        }

        internal static void StepFades()
        {
            foreach (Fade fade in fades.ToArray())
            {
                fade.elapsed += fade.ignoreTimeScale ? EngineLoop.FrameTime : Time.deltaTime;
                fade.renderer.SetAlpha(Mathf.Lerp(fade.from, fade.to, fade.elapsed / fade.duration));
                if (fade.elapsed >= fade.duration)
                    fades.Remove(fade);
            }
        }
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
