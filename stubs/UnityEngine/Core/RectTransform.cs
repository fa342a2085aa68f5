// Stand-in for the Unity engine: RectTransform (size and anchoring of UI elements).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public enum Edge
		{
			Left = 0,
			Right = 1,
			Top = 2,
			Bottom = 3
		}

		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		public Vector2 anchoredPosition { get; set; } = Vector2.zero;

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			bool vertical = edge == Edge.Top || edge == Edge.Bottom;
			bool end = edge == Edge.Top || edge == Edge.Right;
			float anchor = end ? 1f : 0f;
			float p = vertical ? pivot.y : pivot.x;
			float offset = end ? -inset - size * (1f - p) : inset + size * p;
			if (vertical)
			{
				anchorMin = new Vector2(anchorMin.x, anchor);
				anchorMax = new Vector2(anchorMax.x, anchor);
				sizeDelta = new Vector2(sizeDelta.x, size);
				anchoredPosition = new Vector2(anchoredPosition.x, offset);
			}
			else
			{
				anchorMin = new Vector2(anchor, anchorMin.y);
				anchorMax = new Vector2(anchor, anchorMax.y);
				sizeDelta = new Vector2(size, sizeDelta.y);
				anchoredPosition = new Vector2(offset, anchoredPosition.y);
			}
		}

		internal override void CopyPoseFrom(Transform source)
		{
			base.CopyPoseFrom(source);
			if (source is RectTransform rt)
			{
				sizeDelta = rt.sizeDelta;
				anchoredPosition = rt.anchoredPosition;
				anchorMin = rt.anchorMin;
				anchorMax = rt.anchorMax;
				pivot = rt.pivot;
			}
		}
	}
}
