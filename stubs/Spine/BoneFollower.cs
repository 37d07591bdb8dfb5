// Stand-in for the Spine runtime for Unity: BoneFollower as a plain component (src only names the type).
using UnityEngine;

namespace Spine.Unity
{
	public class BoneFollower : MonoBehaviour
	{
	}
}
