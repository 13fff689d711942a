// Stand-in for Unity's UI (not Unity itself): nothing is drawn.
using System;

namespace UnityEngine.UI;

public class CanvasRenderer
{
    float from = 1f, to = 1f, start, duration;
    public void SetAlpha(float alpha) => from = to = alpha;
    public float GetAlpha() => from + (to - from) * (duration > 0f ? Math.Min((Time.time - start) / duration, 1f) : 1f);
    internal void Fade(float alpha, float seconds) => (from, to, start, duration) = (GetAlpha(), alpha, Time.time, seconds);
}

public class Image : Component
{
    public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();
    public float fillAmount = 1f;
    /// <summary>
    /// ignoreTimeScale is dropped: the fade always follows scaled Time.time.
    /// </summary>
    public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration);
}

public class Text : Component
{
    public string text = "";
}
