// Stand-in for the Unity engine (UnityEngine.UI): layout groups, plain holders whose children stay where they are put.
namespace UnityEngine.UI
{
	public abstract class LayoutGroup : MonoBehaviour
	{
	}

	public class VerticalLayoutGroup : LayoutGroup
	{
	}
}
