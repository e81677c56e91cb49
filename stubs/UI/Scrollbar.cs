// Stand-in for Unity's Scrollbar (UnityEngine.UI): a value kept within 0..1 (so it can reach exactly 0 or 1);
// a change invokes onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_Value;
        [SerializeField] private ScrollEvent m_OnValueChanged = new ScrollEvent();

        public ScrollEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float value
        {
            get { return m_Value; }
            set
            {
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
