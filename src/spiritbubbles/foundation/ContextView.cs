using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// Scene object that owns a context; when it is destroyed with its scene, the context is removed
	/// and its controllers are deconstructed.
	/// </summary>
	public class ContextView : MonoBehaviour
	{
		public IContext context { get; set; }

		protected virtual void OnDestroy()
		{
			if (context != null && Context.firstContext != null)
			{
				Context.firstContext.RemoveContext(context);
			}
			context = null;
		}
	}
}
