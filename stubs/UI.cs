// Stand-in for Unity's UI: UnityEngine.UI Text and Slider, and the EventSystems namespace GPGSManager names.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        float m_Value;
        public float maxValue = 1f;

        public float value
        {
            get => m_Value;
            set => m_Value = Math.Clamp(value, 0f, maxValue);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}
