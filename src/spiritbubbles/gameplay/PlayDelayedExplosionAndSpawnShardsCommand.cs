/*
 * Plays the explosion effect of one bubble and then spawns its shards. ExplodeGridNodesEffectData
 * carries the exploding nodes, the reason and an optional initiator position. Execute turns these
 * into a distance delay and a chain-reaction flag and starts Run on the coroutine runner. For
 * chain reactions, Run first holds a ChainReaction pause state, plays a slow-motion sound and a
 * flash; it then plays the explosion and spawns shards at the bubble's position.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public struct ExplodeGridNodesEffectData
	{
		// grid nodes to be blown away
		public readonly System.Collections.Generic.List<GridNodeData> gridNodes;

		// reason of explosion -> how to determine effect
		public readonly GridNodesExplosionReason explosionReason;

		// has the position of the object that initiated the explosion? 
		// -> players action has different effect on shards then bubbles collecting in gameplay
		public readonly bool hasInitiatorPosition;

		// what is the position of the object that initiated the explosion
		public readonly Vector2 initiatorPosition;

		public ExplodeGridNodesEffectData(System.Collections.Generic.List<GridNodeData> gridNodes, GridNodesExplosionReason explosionReason)
		{
			this.gridNodes = gridNodes;
			this.explosionReason = explosionReason;
			this.hasInitiatorPosition = false;
			this.initiatorPosition = new Vector2();
		}

		/// <summary>
		/// Chains to the first constructor for the shared fields, then overrides the two initiator
		/// fields. The list is stored by reference.
		/// </summary>
		public ExplodeGridNodesEffectData(System.Collections.Generic.List<GridNodeData> gridNodes, Vector2 initiatorPosition, GridNodesExplosionReason explosionReason) : this(gridNodes, explosionReason)
		{
			this.hasInitiatorPosition = true;
			this.initiatorPosition = initiatorPosition;
		}
	}

	public class PlayDelayedExplosionAndSpawnShardsCommand : BaseNoAllocCommand
	{
		[Inject] public IBubblesEngine _bubblesEngine { private get; set; }
		[Inject] public IOverlayEffectsEngine _overlayEffectsEngine { private get; set; }
		[Inject] public CoroutineRunner _coroutineRunner { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public PauseModel _pauseModel { private get; set; }

		public void Execute(BubbleData bubbleData, ExplodeGridNodesEffectData explosionEffectData)
		{
			BubbleColor color = bubbleData.color;
			Vector2 position = _bubblesEngine.GetBubblePosition(bubbleData);
			Quaternion rotation = _bubblesEngine.GetBubbleRotation(bubbleData);

			// Explosions ripple out from the initiator at 25 units per second, so a bubble 5 units
			// away waits 0.2 s, and one with no initiator waits 0.
			float delay = !explosionEffectData.hasInitiatorPosition ? 0f : (explosionEffectData.initiatorPosition - position).magnitude / 25f;

			bool isChainReaction = explosionEffectData.explosionReason == GridNodesExplosionReason.GridOrFallingToGrid && !_pauseModel.isChainReactionEffectDisabledByFireworks;

			_coroutineRunner.StartRoutine(
				Run(color, position, rotation, delay, isChainReaction)
			);
		}

		IEnumerator Run(BubbleColor color, Vector2 position, Quaternion rotation, float delay, bool isChainReaction)
		{
			if (isChainReaction)
			{
				_gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.ChainReaction);
				PlaySoundCommand.Data data = new PlaySoundCommand.Data().ConfigureAsSFX(Sounds.Gameplay.SLOWMOTION_START, 0.3f, 1f);
				_gameplayNoAllocCommands.PlaySoundCommand.Execute(data);
				// The pause state is held only while the flash plays, and is removed once the
				// flash completes.
				yield return _overlayEffectsEngine.FlashBubble(color, position, rotation);
				_gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.ChainReaction);
			}

			// This yields only until the delay passes and the explosion starts, so shards spawn as
			// the explosion begins, not after its particles finish.
			yield return _overlayEffectsEngine.ExplodeBubble(color, position, rotation, delay);
			_gameplayNoAllocCommands.SpawnShardsCommand.Execute(position, color);
		}
	}
}
