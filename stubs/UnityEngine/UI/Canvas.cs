// Stand-in for the Unity engine: Canvas and CanvasGroup.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public float scaleFactor { get; set; } = 1f;
	}

	public sealed class CanvasGroup : Behaviour
	{
		public bool interactable { get; set; } = true;
	}
}
