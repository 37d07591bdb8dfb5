// Stand-in for the Unity engine (UnityEngine, UI module): Canvas (its sorting order puts its UI above others) and CanvasGroup.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		int m_SortingOrder;

		public int sortingOrder
		{
			get { return m_SortingOrder; }
			set { m_SortingOrder = value; }
		}
	}

	// Fades its children and, when not interactable, stops their controls; when not blocking raycasts, lets taps through.
	public sealed class CanvasGroup : Behaviour
	{
		float m_Alpha = 1f;
		bool m_Interactable = true;
		bool m_BlocksRaycasts = true;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}
	}
}
