/*
 * Turns what the spikes engine and the level bottom sensor report into game actions. A grid node
 * that touches spikes is exploded, and a lifting balloon is destroyed. Spikes that reach the
 * bottom are handed back to the engine for removal. Each listener added in OnPostConstruct is
 * removed in OnDeconstruct with the same method, so the two lists must change together.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Spikes pop what touches them: a shot, a grid or falling bubble (or collectible), a lifting
	/// balloon. Spikes that reach the level bottom are removed.
	/// </summary>
	public class SpikesController : BaseController
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public ISpikesEngine _spikesEngine { private get; set; }
		[Inject] public ILevelBottomSensorEngine _levelBottomSensorEngine { private get; set; }

		protected override void OnPostConstruct()
		{
			_spikesEngine.CollidesWithGridNodeSignal.AddListener(HandleCollidesWithGridNode);
			_spikesEngine.CollidesWithLiftingBalloonSignal.AddListener(HandleCollidesWithLiftingBalloon);
			_levelBottomSensorEngine.SpikesTriggerSignal.AddListener(HandleSpikesReachedLevelBottom);
		}

		protected override void OnDeconstruct()
		{
			_spikesEngine.CollidesWithGridNodeSignal.RemoveListener(HandleCollidesWithGridNode);
			_spikesEngine.CollidesWithLiftingBalloonSignal.RemoveListener(HandleCollidesWithLiftingBalloon);
			_levelBottomSensorEngine.SpikesTriggerSignal.RemoveListener(HandleSpikesReachedLevelBottom);
		}

		private void HandleCollidesWithGridNode(GridNodeData gridNode)
		{
			// A node counts as a shot only when its bubble is in Shot state, so a node with no
			// bubble (a collectible) gets the grid-or-falling reason.
			bool isShot = gridNode.BubbleData != null && gridNode.BubbleData.state == BubbleState.Shot;
			// The explode command takes a list, so the single node is wrapped in a new one-element
			// list on each contact.
			_gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(new ExplodeGridNodesEffectData(
				new List<GridNodeData> { gridNode },
				isShot ? GridNodesExplosionReason.ShotToSpikes : GridNodesExplosionReason.GridOrFallingToSpikes));
		}

		private void HandleCollidesWithLiftingBalloon(LiftingBalloonData liftingBalloon)
		{
			_gameplayNoAllocCommands.DestroyLiftingBalloonCommand.Execute(liftingBalloon);
		}

		private void HandleSpikesReachedLevelBottom(SpikesData spikes)
		{
			// Removal goes through the engine, which also unhooks the spikes' collision signals
			// before destroying them.
			_spikesEngine.RemoveSpikes(spikes);
		}
	}
}
