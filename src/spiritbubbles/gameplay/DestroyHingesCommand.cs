/*
 * Goes through the given nodes and, for each bubble carrying a hinge, plays an effect at the place
 * the hinges engine gives, destroys the hinge, unlinks it from the bubble and from the level's
 * hinge list, and marks the state dirty. Golden ones are tallied and reported to the objective
 * once, after the loop.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Destroys the hinges of the given nodes' bubbles. A golden hinge plays its effect and, in a
	/// golden hinges level, counts for the objective; any other hinge drops.
	/// </summary>
	public class DestroyHingesCommand : BaseNoAllocCommand
	{
		[Inject] public LevelModel _levelModel { private get; set; }
		[Inject] public ObjectivesModel _objectivesModel { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject] public GameplaySignals _gameplaySignals { private get; set; }
		[Inject] public IHingesEngine _hingesEngine { private get; set; }
		[Inject] public IScrollingOverlayEffectsEngine _scrollingOverlayEffectsEngine { private get; set; }
		[Inject] public IOverlayEffectsEngine _overlayEffectsEngine { private get; set; }

		public void Execute(List<GridNodeData> gridNodes)
		{
			// Summed over all nodes so the objective gets one update: three golden hinges give a
			// single dispatch with amount 3.
			int goldenHingesDestroyed = 0;
			foreach (GridNodeData gridNode in gridNodes)
			{
				BubbleData bubble = gridNode.BubbleData;
				if (bubble == null || bubble.hinge == null)
				{
					continue;
				}
				HingeData hinge = bubble.hinge;
				if (hinge.hingeType == HingeType.Golden)
				{
					_scrollingOverlayEffectsEngine.PlayGoldenHingeEffect(_hingesEngine.GetHingePosition(hinge));
					goldenHingesDestroyed++;
				}
				else
				{
					_overlayEffectsEngine.DropHinge(_hingesEngine.GetHingePosition(hinge));
				}
				_hingesEngine.Destroy(hinge);
				// With the reference cleared, a node listed twice is skipped at the check above on
				// its second pass.
				bubble.hinge = null;
				_levelModel.hingeDataList.Remove(hinge);
				_gameplayStateModel.isDirty = true;
			}

			if (goldenHingesDestroyed > 0 && _objectivesModel.objectiveType == ObjectiveType.GoldenHinges)
			{
				_gameplaySignals.updateObjectiveSignal.Dispatch(new GameplaySignals.UpdateObjectiveSignal.Data
				{
					type = ObjectiveType.GoldenHinges,
					amount = goldenHingesDestroyed
				});
			}
		}
	}
}
