// Stand-in for the Unity engine's UI (UnityEngine.UI) and TextMesh Pro (TMPro) components the
// scripts set: texts, image colours, a slider and a dropdown. Nothing is drawn; the state is kept.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic { }

    public class Image : Graphic { }

    public class Slider : Behaviour
    {
        public float maxValue = 1f;
        public float value;
        public float normalizedValue => maxValue == 0f ? 0f : value / maxValue;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public class TMP_Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
            internal OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options = new List<OptionData>();
        public int value;

        public void ClearOptions() { options.Clear(); value = 0; }
        public void AddOptions(List<string> texts) { foreach (string t in texts) options.Add(new OptionData(t)); }
        /// <summary>Nothing is drawn, so there is no caption to refresh.</summary>
        public void RefreshShownValue() { }
    }
}
