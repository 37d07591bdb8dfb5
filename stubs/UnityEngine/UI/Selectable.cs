// Stand-in for the Unity engine (UnityEngine.UI): Selectable and the controls built on it: Button, Toggle and InputField;
// the ToggleGroup of toggles.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	// A control takes the pointer down and up itself, so that a press on it is its own (and can become its click) even
	// inside a parent that handles pointer downs.
	public class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		bool m_Interactable = true;
		[NonSerialized] bool m_Pressed;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		// Interactable, and no enabled CanvasGroup up the parents forbids interaction.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable)
				return false;
			for (var t = transform; t != null; t = t.parent)
				foreach (var group in t.GetComponents<CanvasGroup>())
					if (group.enabled && !group.interactable)
						return false;
			return true;
		}

		// Held down by the pointer while interactable.
		protected bool IsPressed()
		{
			return m_Pressed && isActiveAndEnabled && IsInteractable();
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			m_Pressed = true;
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			m_Pressed = false;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !isActiveAndEnabled || !IsInteractable())
				return;
			m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool m_IsOn;
		ToggleGroup m_Group;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public ToggleGroup group
		{
			get { return m_Group; }
			set { m_Group = value; }
		}

		// Setting a new value calls onValueChanged; switching on first switches off the other active toggles of the group.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				if (value && m_Group != null)
					foreach (var other in FindObjectsOfType<Toggle>())
						if (other != this && other.m_Group == m_Group)
							other.isOn = false;
				onValueChanged.Invoke(value);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !isActiveAndEnabled || !IsInteractable())
				return;
			isOn = !isOn;
		}
	}

	public class ToggleGroup : MonoBehaviour
	{
	}

	public class InputField : Selectable, IPointerClickHandler
	{
		// The field that takes the typed keys: the last one tapped, its text selected, until Enter.
		static InputField s_focused;
		[NonSerialized] bool m_Selected;

		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		string m_Text = "";
		SubmitEvent m_OnEndEdit = new SubmitEvent();
		OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		// Setting a new text calls onValueChanged.
		public string text
		{
			get { return m_Text; }
			set
			{
				value ??= "";
				if (m_Text == value)
					return;
				m_Text = value;
				m_OnValueChanged.Invoke(value);
			}
		}

		public SubmitEvent onEndEdit
		{
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		public OnChangeEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (!IsInteractable())
				return;
			s_focused = this;
			m_Selected = true;
		}

		// A typed character replaces the selected text or goes after the text; Enter ends the edit.
		void Update()
		{
			if (s_focused != this)
				return;
			foreach (char c in Input.inputString)
			{
				if (c == '\n')
				{
					s_focused = null;
					m_OnEndEdit.Invoke(m_Text);
					return;
				}
				text = (m_Selected ? "" : m_Text) + c;
				m_Selected = false;
			}
		}
	}
}
