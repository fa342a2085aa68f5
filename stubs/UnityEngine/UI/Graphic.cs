// Stand-in for the Unity engine: UI graphics (Graphic, MaskableGraphic, Text, Image); nothing is drawn.
namespace UnityEngine.UI
{
	public abstract class Graphic : EventSystems.UIBehaviour
	{
		private Color m_Color = Color.white;

		public virtual Color color
		{
			get => m_Color;
			set => m_Color = value;
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		private string m_Text = "";

		public virtual string text
		{
			get => m_Text;
			set => m_Text = value ?? "";
		}
	}

	public class Image : MaskableGraphic
	{
		private Sprite m_Sprite;

		public Sprite sprite
		{
			get => m_Sprite;
			set => m_Sprite = value;
		}
	}
}
