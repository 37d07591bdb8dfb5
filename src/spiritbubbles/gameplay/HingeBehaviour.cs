using System;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// A hinge holding a bubble in place; it stays on its bubble while connected.
	/// </summary>
	public class HingeBehaviour : DataBehaviour<HingeData>
	{
		[NonSerialized] private BubbleBehaviour _connectedBubble;

		public void ConnectBubble(BubbleBehaviour bubble)
		{
			_connectedBubble = bubble;
			transform.position = bubble.transform.position;
		}

		public void Disconnect()
		{
			_connectedBubble = null;
		}

		private void LateUpdate()
		{
			if (_connectedBubble != null)
			{
				transform.position = _connectedBubble.transform.position;
			}
		}
	}
}
