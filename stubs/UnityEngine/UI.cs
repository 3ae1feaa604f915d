// Stand-in for Unity UI (headless): Graphic, Text, Image, Selectable, Button, InputField, CanvasScaler, and UnityEngine.Canvas.
// Nothing is drawn; the state the code sets is kept. Text.preferredWidth grows with the text (longest line × fontSize × 0.5);
// Image.preferredWidth and SetNativeSize come from the sprite's pixel rect. Adding any of these makes the transform a RectTransform.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		[SerializeField]
		private Color m_Color = Color.white;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class Text : Graphic
	{
		[SerializeField]
		private string m_Text = "";
		public int fontSize = 14;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		// Width the text asks for: the longest line's characters × fontSize × 0.5 (no font is rendered).
		public virtual float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string line in m_Text.Split('\n'))
				{
					longest = Math.Max(longest, line.TrimEnd('\r').Length);
				}
				return longest * fontSize * 0.5f;
			}
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		[SerializeField]
		private float m_FillAmount = 1f;

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
		}

		// The sprite's width in pixels (canvas reference pixels per unit = the sprite's, 100), 0 without a sprite.
		public virtual float preferredWidth
		{
			get { return sprite == null ? 0f : sprite.rect.width; }
		}

		public virtual void SetNativeSize()
		{
			RectTransform rt = rectTransform;
			if (sprite == null || rt == null)
			{
				return;
			}
			rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour
	{
		[SerializeField]
		private bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField]
		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
		}
	}

	public class InputField : Selectable
	{
		[SerializeField]
		private string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode
		{
			ConstantPixelSize,
			ScaleWithScreenSize
		}

		public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
		public Vector2 referenceResolution = new Vector2(800, 600);
		[SerializeField]
		private float m_MatchWidthOrHeight;

		public float matchWidthOrHeight
		{
			get { return m_MatchWidthOrHeight; }
			set { m_MatchWidthOrHeight = value; }
		}
	}
}
