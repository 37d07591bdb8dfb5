using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Lets go of the lifting balloons tied to the given nodes: each is untied from all of its
	/// nodes and destroyed. What hung on them is left to the caller (the explosion drops it).
	/// </summary>
	public class DestroyConnectedLiftingBalloonsCommand : BaseNoAllocCommand
	{
		[Inject] public ILiftingBalloonEngine _liftingBalloonEngine { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }

		public void Execute(List<GridNodeData> gridNodes)
		{
			foreach (GridNodeData gridNode in gridNodes)
			{
				if (gridNode.attachedLiftingBalloons.Count == 0)
				{
					continue;
				}
				var balloons = new List<LiftingBalloonData>(gridNode.attachedLiftingBalloons);
				foreach (LiftingBalloonData balloon in balloons)
				{
					Execute(balloon);
				}
			}
		}

		/// <summary>
		/// A balloon tied to no node any more has already been let go, and is left alone.
		/// </summary>
		public bool Execute(LiftingBalloonData balloon)
		{
			if (balloon.connectedGridNodes.Count == 0)
			{
				return false;
			}
			foreach (GridNodeData connectedNode in balloon.connectedGridNodes)
			{
				connectedNode.attachedLiftingBalloons.Remove(balloon);
			}
			balloon.connectedGridNodes.Clear();
			_liftingBalloonEngine.DestroyBalloon(balloon);
			_gameplayStateModel.isDirty = true;
			return true;
		}
	}
}
