using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Places the lifting balloons, tied to their grid nodes, and pops them.
	/// </summary>
	public class LiftingBalloonEngine : BaseEngine, ILiftingBalloonEngine
	{
		public struct CreateBalloonVO
		{
			public LiftingBalloonData data;
			public LiftingBalloonConfig config;
		}

		public LiftingBalloonBehaviour balloonPrefab;

		/// <summary>
		/// The grid nodes named in the data must already have their behaviours: the strings take
		/// their lengths from where the nodes are now.
		/// </summary>
		public void CreateBalloon(CreateBalloonVO balloon)
		{
			LiftingBalloonBehaviour behaviour = Instantiate(balloonPrefab, transform);
			behaviour.name = "LiftingBalloon";
			balloon.config.transform.ApplyTo(behaviour.transform);
			AttachBehaviourToData(balloon.data, behaviour);
			behaviour.TieToConnectedGridNodes();
		}

		public void DestroyBalloon(LiftingBalloonData balloon)
		{
			var behaviour = DetachDataBehaviour<LiftingBalloonData, LiftingBalloonBehaviour>(balloon);
			if (behaviour != null)
			{
				behaviour.Pop();
			}
		}
	}
}
