// Stand-in for the Unity engine: UI controls (Selectable, Button, Toggle, Slider, ScrollRect).
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Selectable : EventSystems.UIBehaviour
	{
		private bool m_Interactable = true;

		public bool interactable
		{
			get => m_Interactable;
			set => m_Interactable = value;
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get => m_OnClick;
			set => m_OnClick = value;
		}
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool m_IsOn = true;
		private ToggleEvent m_OnValueChanged = new ToggleEvent();

		public ToggleEvent onValueChanged
		{
			get => m_OnValueChanged;
			set => m_OnValueChanged = value;
		}

		public bool isOn
		{
			get => m_IsOn;
			set
			{
				if (m_IsOn == value)
				{
					return;
				}
				m_IsOn = value;
				m_OnValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		private float m_MinValue;
		private float m_MaxValue = 1f;
		private float m_Value;

		public float minValue
		{
			get => m_MinValue;
			set
			{
				m_MinValue = value;
				Set(m_Value);
			}
		}

		public float maxValue
		{
			get => m_MaxValue;
			set
			{
				m_MaxValue = value;
				Set(m_Value);
			}
		}

		public float value
		{
			get => m_Value;
			set => Set(value);
		}

		/// <summary>
		/// This stub only clamps and stores the value. Unity's Slider also rounds in whole-number
		/// mode and invokes onValueChanged when the value changes, and this stub has no such event.
		/// </summary>
		private void Set(float input)
		{
			float v = input < m_MinValue ? m_MinValue : input > m_MaxValue ? m_MaxValue : input;
			if (m_MaxValue < m_MinValue)
			{
				v = m_MinValue;
			}
			if (m_Value == v)
			{
				return;
			}
			m_Value = v;
		}
	}

	public class ScrollRect : EventSystems.UIBehaviour
	{
		private float m_HorizontalNormalizedPosition;

		public float horizontalNormalizedPosition
		{
			get => m_HorizontalNormalizedPosition;
			set => m_HorizontalNormalizedPosition = value;
		}
	}
}
