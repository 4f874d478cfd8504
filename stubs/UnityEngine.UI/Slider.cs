// Stand-in for Unity's UI Slider: a plain control written for this project; it draws nothing.
// As in Unity, value is kept within [minValue, maxValue] (rounded when wholeNumbers), and changing
// the limits or wholeNumbers re-applies that rule and notifies if the value moved.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_MinValue = 0f;
        private float m_MaxValue = 1f;
        private bool m_WholeNumbers;
        private float m_Value;
        private SliderEvent m_OnValueChanged = new SliderEvent();

        protected Slider()
        {
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                if (m_MinValue == value)
                {
                    return;
                }
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                if (m_MaxValue == value)
                {
                    return;
                }
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set
            {
                if (m_WholeNumbers == value)
                {
                    return;
                }
                m_WholeNumbers = value;
                Set(m_Value);
            }
        }

        public virtual float value
        {
            get { return m_WholeNumbers ? MathF.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        public float normalizedValue
        {
            get
            {
                if (Math.Abs(m_MaxValue - m_MinValue) < Math.Max(1e-6f * Math.Max(Math.Abs(m_MinValue), Math.Abs(m_MaxValue)), 1e-44f))
                {
                    return 0f;
                }
                float t = (value - m_MinValue) / (m_MaxValue - m_MinValue);
                return t < 0f ? 0f : (t > 1f ? 1f : t);
            }
            set
            {
                float t = value < 0f ? 0f : (value > 1f ? 1f : value);
                this.value = m_MinValue + (m_MaxValue - m_MinValue) * t;
            }
        }

        private float ClampValue(float input)
        {
            float newValue = input;
            if (newValue < m_MinValue)
            {
                newValue = m_MinValue;
            }
            else if (newValue > m_MaxValue)
            {
                newValue = m_MaxValue;
            }
            if (m_WholeNumbers)
            {
                newValue = MathF.Round(newValue);
            }
            return newValue;
        }

        private void Set(float input)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue)
            {
                return;
            }
            m_Value = newValue;
            m_OnValueChanged.Invoke(newValue);
        }
    }
}
