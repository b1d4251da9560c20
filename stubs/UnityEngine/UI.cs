// A stand-in for Unity's UI and TextMeshPro packages, not their code: widgets that hold their
// values, with nothing drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue, maxValue = 1;

        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }

    public class RawImage : MonoBehaviour
    {
        public readonly CanvasRenderer canvasRenderer = new CanvasRenderer();

        /// <summary>
        /// ignoreTimeScale is dropped in this stub and the fade always follows Engine.time, unlike
        /// Unity, where true makes the fade run on unscaled time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration);
    }
}

namespace UnityEngine
{
    /// <summary>The alpha that a UI graphic fades over time.</summary>
    public class CanvasRenderer
    {
        float from = 1, to = 1, duration;
        double start;

        internal void Fade(float alpha, float time)
        {
            from = GetAlpha();
            to = alpha;
            duration = time;
            start = Engine.time;
        }

        public float GetAlpha() => duration <= 0 ? to : from + (to - from) * Mathf.Clamp01((float)(Engine.time - start) / duration);
    }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;

        public void SetText(string sourceText, bool syncTextInputBox = true) => text = sourceText;
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
    }
}
