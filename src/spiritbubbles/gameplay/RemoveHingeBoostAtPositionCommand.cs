using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// The remove-hinge boost at a tap: the hinge nearest to the tapped point, if within reach, is
	/// removed, whatever it alone held drops, and the boost is used up (inventory, statistics,
	/// tracking). A tap that reaches no hinge changes nothing.
	/// </summary>
	public class RemoveHingeBoostAtPositionCommand : BaseCommand
	{
		/// <summary>
		/// How far from a hinge's centre, in world units, a tap still hits it (a bubble's width).
		/// </summary>
		private const float TAP_REACH = 1f;

		public struct Result
		{
			public bool didRemoveHinge;
			public HingeData hingeData;
		}

		[Inject]
		public IGameplayCameraEngine _gameplayCameraEngine { private get; set; }

		[Inject]
		public IHingesEngine _hingesEngine { private get; set; }

		[Inject]
		public GameStatisticsModel _gameStatisticsModel { private get; set; }

		[Inject]
		public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		/// <summary>
		/// The tap position is in screen pixels, as the gameplay input reports it; only the given
		/// hinges can be hit.
		/// </summary>
		public Result Execute(Vector2 tapScreenPosition, List<HingeData> hinges)
		{
			Vector2 tapWorldPosition = _gameplayCameraEngine.GetCamera().ScreenToWorldPoint(tapScreenPosition);

			HingeData hitHinge = null;
			float nearestDistance = TAP_REACH;
			foreach (HingeData hinge in hinges)
			{
				if (hinge.connectedBubble == null || hinge.connectedBubble.hinge != hinge)
				{
					// Already gone from its bubble.
					continue;
				}
				float distance = Vector2.Distance(_hingesEngine.GetHingePosition(hinge), tapWorldPosition);
				if (distance <= nearestDistance)
				{
					nearestDistance = distance;
					hitHinge = hinge;
				}
			}

			if (hitHinge == null)
			{
				return new Result();
			}

			_gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
			// Removed as an exploding bubble's hinge is, so a golden one counts for the objective.
			_gameplayNoAllocCommands.DestroyHingesCommand.Execute(new List<GridNodeData> { hitHinge.connectedBubble.GridNodeData });
			_gameplayNoAllocCommands.DropUnhingedGridNodesCommand.Execute();
			_gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();

			_gameStatisticsModel.statistics.boostStatistics.removeHingeBoostsUsed++;
			_commandFactory.Get<DeductBoostCommand>().Setup(BoostType.RemoveHinge).Execute();
			_commandFactory.Get<TrackUseBoostCommand>().Execute(BoostType.RemoveHinge);

			return new Result
			{
				didRemoveHinge = true,
				hingeData = hitHinge
			};
		}
	}
}
