// Stand-in for Unity's Slider (UnityEngine.UI): a value kept within 0..1 (dragged by the player); a change invokes
// onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float value
        {
            get { return m_Value; }
            set
            {
                // The range is always 0..1 here; Unity's Slider clamps to its minValue and
                // maxValue.
                float clamped = Mathf.Clamp01(value);
                if (m_Value == clamped)
                {
                    return;
                }
                m_Value = clamped;
                m_OnValueChanged.Invoke(clamped);
            }
        }
    }
}
