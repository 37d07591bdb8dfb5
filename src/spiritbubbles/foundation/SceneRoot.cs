using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// The root object of a scene; it is injected by whoever loads the scene, then told so through
	/// OnPostConstruct.
	/// </summary>
	public class SceneRoot : MonoBehaviour
	{
		/// <summary>
		/// Null while no such scene is open.
		/// </summary>
		public static T GetInstance<T>() where T : SceneRoot
		{
			return FindObjectOfType<T>();
		}

		public virtual void OnPostConstruct()
		{
		}
	}
}
