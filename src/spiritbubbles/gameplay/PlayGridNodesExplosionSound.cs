/*
 * Plays the sound for a batch of exploding grid nodes, scaled by how many of them hold a bubble.
 * Nothing plays when none do. Shots that ran out of lives or hit spikes get a single dust sound,
 * and other reasons get the main explosion plus a tone chosen by the score model's chain index.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class PlayGridNodesExplosionSound : BaseNoAllocCommand
	{
		[Inject] public ScoreModel _scoreModel { private get; set; }
		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

		public void Execute(ExplodeGridNodesEffectData effectData)
		{
			int chainLength = 0;
			for (int i = 0; i < effectData.gridNodes.Count; i++)
			{
				GridNodeData gridNode = effectData.gridNodes[i];
				if (gridNode.BubbleData != null)
				{
					chainLength++;
				}
			}

			if (chainLength > 0)
			{
				if (effectData.explosionReason == GridNodesExplosionReason.ShotBubbleRanOutOfLives || 
				    effectData.explosionReason == GridNodesExplosionReason.ShotToSpikes) 
				{
					// do not play the usual explosion sound if bubble dissolves to dust
					_gameplayNoAllocCommands.PlaySoundCommand.Execute(Sounds.Gameplay.BUBBLE_EXPLOSION_USELESS, true);
				}
				else 
				{
					// explosion volume
					float explosionVolume = Mathf.Lerp(0.5f, 1f, Mathf.Clamp01(chainLength / 10f));

					// main sound
					PlaySoundCommand.Data explosionSoundData = new PlaySoundCommand.Data().ConfigureAsSFX(Sounds.Gameplay.BUBBLE_EXPLOSION, explosionVolume);
					// Volume runs from 0.5 to 1 over 0 to 10 bubbles: 4 bubbles give Lerp(0.5, 1,
					// 0.4) = 0.7, and 10 or more give 1.
					_gameplayNoAllocCommands.PlaySoundCommand.Execute(explosionSoundData);

					// tone
					int chainIndex = Mathf.Clamp(_scoreModel.ChainIndex, 0, Sounds.Gameplay.BUBBLE_EXPLOSION_TONE_VARIATIONS - 1);
					// The chain index is clamped to the available tone variations, and the tone
					// plays at 70% of the explosion volume, which is 0.49 for 4 bubbles.
					PlaySoundCommand.Data toneSoundData = new PlaySoundCommand.Data().ConfigureAsSFXVariation(Sounds.Gameplay.BUBBLE_EXPLOSION_TONE, chainIndex, explosionVolume * 0.7f, 1f);
					_gameplayNoAllocCommands.PlaySoundCommand.Execute(toneSoundData);
				}
			}
		}
	}
}
