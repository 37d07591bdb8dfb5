/*
 * Template for spawning one power-up: Execute gathers candidates, narrows them through the filter
 * chain and, if any remain, picks a bubble, attaches a new power-up with a fixed expiration timer
 * and registers it. Candidates are the fully on-screen bubbles at power-up attractor nodes, or
 * every fully on-screen bubble when none qualify. Subclasses supply the type and may extend the
 * filters, the bubble choice and the spawn direction. HasSpawned reports whether the last Execute
 * attached a power-up.
 */
using System;
using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Spawns a PowerUp on a random Bubble
	/// </summary>
	public abstract class SpawnPowerUpCommand : BaseCommand
	{
		const float DEFAULT_EXPIRATION_TIME = 6f;
		bool _withCharacterAnimation;

		protected abstract PowerUpType GetPowerUpType();

		[Inject]
		public LevelModel _levelModel { private get; set; }

		[Inject]
		public GameplayStateModel _gameplayStateModel { protected get; set; }

		[Inject]
		public LogicModel _logicModel { private get; set; }

		[Inject]
		public IBubblesEngine _bubblesEngine { protected get; set; }

		[Inject]
		public IPowerUpsEngine _powerUpsEngine { private get; set; }

		[Inject]
		public ICompanionEngine _companionEngine { private get; set; }

		public bool HasSpawned { get; private set; }

		public void Execute(bool withCharacterAnimation = true)
		{
			_withCharacterAnimation = withCharacterAnimation;
			// Reset first so a run that finds no candidate reports false.
			HasSpawned = false;

			var candidates = GetFilteredSpawnCandidates();
			// Empty only when the source list is empty or NoPowerUpFilter removes every bubble,
			// since every other filter shown returns its input when nothing passes.
			if (candidates.Count > 0)
			{
				SpawnAtLocation(candidates);
			}
		}

		protected virtual List<BaseSpawnPowerUpFilter> GetSpawningFilters()
		{
			// NoPowerUpFilter runs first; if it empties the list, each later filter receives and
			// returns that empty list.
			var filters = new List<BaseSpawnPowerUpFilter>();
			filters.Add(new NoPowerUpFilter());
			filters.Add(new NoHingeFilter());
			return filters;
		}

		protected virtual PowerUpSpawningDirection GetDirectionForSpawn(BubbleData bubble)
		{
			return PowerUpSpawningDirection.None;
		}

		protected virtual BubbleData SelectBubbleFromFilteredResult(List<BubbleData> bubbles)
		{
			//brute force random selection
			return bubbles[UnityEngine.Random.Range(0, bubbles.Count)];
		}

		List<BubbleData> GetFilteredSpawnCandidates()
		{
			var candidates = GetSpawnCandidates();
			var filters = GetSpawningFilters();

			foreach(var filter in filters)
			{
				// Each filter's output feeds the next, and one that rejects every bubble passes
				// its input on unchanged.
				candidates = filter.GetFilterResult(candidates);
			}
			return candidates;
		}

		List<BubbleData> GetSpawnCandidates()
		{
			var powerUpAttractorGridNodes = new List<GridNodeData>();
			foreach (PowerUpAttractorSwitchBlock powerUpAttractor in _logicModel.powerUpAttractorSwitches)
			{
				powerUpAttractorGridNodes.AddRange(powerUpAttractor.GetAttractingGridNodes());
			}

			var attractedBubbles = powerUpAttractorGridNodes.FindAll(gridNode => gridNode.BubbleData != null && gridNode.BubbleData.isCompletelyOnScreen)
				.ConvertAll(gridNode => gridNode.BubbleData);

			// With no attracted bubble, the model's own list object is returned, not a copy.
			return (attractedBubbles.Count > 0 ? attractedBubbles : _gameplayStateModel.completelyOnScreenBubbles);
		}

		private void SpawnAtLocation(List<BubbleData> spawnCandidates)
		{
			var powerUp = new PowerUpData
			{
				type = GetPowerUpType(),
				state = PowerUpState.OnBubble,
				expirationTimer = DEFAULT_EXPIRATION_TIME
			};

			var bubble = SelectBubbleFromFilteredResult(spawnCandidates);

			SpawnOnBubble(powerUp, bubble);
		}

		private void SpawnOnBubble(PowerUpData powerUp, BubbleData bubble)
		{
			var locationVO = new PowerUpSpawningLocationVO
			{
				bubble = bubble,
				direction = GetDirectionForSpawn(bubble),
				launchPosition = _companionEngine.GetPowerUpLaunchPosition()
			};

			if (_withCharacterAnimation)
			{
				_companionEngine.PlayCharacterAnimation(CompanionCharacterAnimation.Spawn);
			}
			_powerUpsEngine.SpawnPowerUp(powerUp, locationVO);
			// Linking the bubble and adding the power-up to the level list lets
			// ActivatePowerUpsCommand find it on the bubble and ExplodePowerUpCommand remove it
			// from the list.
			bubble.powerUp = powerUp;
			_levelModel.powerUpDataList.Add(powerUp);

			HasSpawned = true;
		}
	}
}
