/*
 * Handles a tap on a level node: if the node has a level config, it plays a click sound and shows
 * a start-level dialog built from city config and progress. When the player chooses Start and a
 * life is spent, it dispatches the signal that loads gameplay. Funnel steps are tracked for
 * first-tier selections and for starting play on paths listed in the two static tables.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city {
	public class HandleLevelSelectedCommand : BaseCommand {
		[Inject]
		public CityModel _cityModel {private get; set; } 

		[Inject]
		public CoroutineRunner _coroutineRunner { private get; set; }

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public ConfigService _configService {private get; set; }

		[Inject]
		public UserDataModel _userDataModel {private get; set; } 

		[Inject]
		public ApplicationSignals _applicationSignals { private get; set; }

		/// <summary>
		/// Keys are compared with NodePath.ToString output; paths not listed are selected without a
		/// funnel event.
		/// </summary>
		private static Dictionary<string, FunnelStep> NODE_PATH_TO_FUNNEL_STEP_SELECTED = new Dictionary<string, FunnelStep>
		{
			{ "001-001-001", FunnelStep.level1_tapped_level },
			{ "001-001-002", FunnelStep.level2_tapped },
			{ "001-001-003", FunnelStep.level3_tapped },
		};

		/// <summary>
		/// Keys are TierPath.ToString output; only listed tier paths record a tap-play funnel step.
		/// </summary>
		private static Dictionary<string, FunnelStep> TIER_PATH_TO_FUNNEL_STEP_TAP_PLAY = new Dictionary<string, FunnelStep>
		{
			{ "001-001-001-1", FunnelStep.level1_tapped_play },
			{ "001-001-002-1", FunnelStep.level2_tapped_play },
			{ "001-001-003-1", FunnelStep.level3_tapped_play },
			{ "001-001-004-1", FunnelStep.level4_tapped_play },
			{ "001-001-004-2", FunnelStep.level4_2_tapped_play },
			{ "001-001-005-1", FunnelStep.level5_tapped_play },
			{ "001-001-006-1", FunnelStep.level6_tapped_play },
			{ "001-001-007-1", FunnelStep.level7_tapped_play },
			{ "001-001-008-1", FunnelStep.level8_tapped_play },
			{ "001-001-009-1", FunnelStep.level9_tapped_play },
			{ "001-001-010-1", FunnelStep.level10_tapped_play },
			{ "001-001-011-1", FunnelStep.level11_tapped_play },
			{ "001-001-012-1", FunnelStep.level12_tapped_play },
		};

		public void Execute(city.NodePath nodePath) {

			SBDebug.AddBreadcrumb("HandleLevelSelected " + nodePath.ToString());

			city.config.CityConfig cityConfig = this._cityModel.cityConfig;

			city.config.LevelNodeConfig levelNode = cityConfig.GetLevelNodeConfig(nodePath);

			if (null != levelNode) {
				// The dialog flow waits on coroutines, so it runs on the coroutine runner; nodes
				// without a level config are ignored.
				_coroutineRunner.StartRoutine(ShowStartLevelDialogRoutine(nodePath, levelNode));
			}
		}

		private IEnumerator ShowStartLevelDialogRoutine(city.NodePath nodePath, city.config.LevelNodeConfig levelNode) {
			_commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.SMALL_BUTTON_CLICK, true);

			city.config.CityConfig cityConfig = this._cityModel.cityConfig;
			var dialogData = default(CityStartLevelDialogRoot.Data);
			dialogData.nodePath = nodePath;
			dialogData.objective = cityConfig.GetFirstTierObjective(nodePath);
			dialogData.currentTier = _cityModel.GetCurrentTier(nodePath);
			dialogData.areAllTiersBeaten = _cityModel.GetIfAllTiersAreBeaten(nodePath);
			dialogData.buildersPresence = new Dictionary<int, BuilderTierConfig>();
			// Tiers are one-based in the dialog: e.g. a builder set on tiers[1] is stored under
			// key 2; tiers whose builder is null or BuildingType.None are left out.
			for (int tier = 1; tier <= levelNode.tiers.Count; tier++) {
				var builder = levelNode.tiers[tier - 1].builder;
				if (builder != null && builder.type != BuildingType.None) {
					dialogData.buildersPresence[tier] = builder;
				}
			}
			dialogData.oneTimeRewards = _configService.GetConfig<BalancingGeneralConfig>().GetAllRewards();
			// Reward types shown come only from the first tier's resource mappings.
			dialogData.resourceRewardTypes = levelNode.tiers[0].resourceRewards.mappings.ConvertAll<Resource.Type>(mapping => mapping.resourceType);

			// currentTier is one-based and must lie between 1 and the tier count, or this index
			// throws.
			dialogData.CI_levelToLaunchName = levelNode.tiers[dialogData.currentTier - 1].levelDefinitionName;

			// Selection funnel steps are sent only while the player is on the first tier.
			if (dialogData.currentTier == 1) {				
				TrackFunnelLevelSelected(nodePath);
			}

			CityStartLevelDialogRoot.UserAction userAction;

			// Without the MultipleTiers feature a different dialog root is shown, but it is
			// configured with the same data and returns the same UserAction type.
			if (_userDataModel.progress.IsFeatureUnlocked(GameFeatureType.MultipleTiers)) {
				var dialogCommand = _commandFactory.Get<ShowModalDialogCommand<CityStartLevelDialogRoot, CityStartLevelDialogRoot.UserAction>>();
				yield return dialogCommand.ExecuteAsync((root) => {
					root.Configure(dialogData);
				});			
				userAction = dialogCommand.UserAction;
			} else {
				var dialogCommand = _commandFactory.Get<ShowModalDialogCommand<CityStartLevelDialogNoTiersRoot, CityStartLevelDialogRoot.UserAction>>();
				yield return dialogCommand.ExecuteAsync((root) => {
					root.Configure(dialogData);
				});			
				userAction = dialogCommand.UserAction;
			}

			if (userAction == CityStartLevelDialogRoot.UserAction.Start) {

				var tierPath = new TierPath(nodePath, dialogData.currentTier);

				// With MultipleTiers locked, play always starts at tier 1, whatever currentTier
				// holds.
				if (!_userDataModel.progress.IsFeatureUnlocked(GameFeatureType.MultipleTiers)) {
					tierPath.tier = 1;
				}

				// Tracked before the life check, so a tap-play step is recorded even if no life
				// can be spent.
				TrackFunnelTapPlay(tierPath);

				GameplayStartParameters gameplayParameters = _commandFactory.Get<CreateGameplayParametersCommand>().Execute(tierPath);
				var trySpendingLifeCommand = _commandFactory.Get<TrySpendingLifeCommand>();
				yield return trySpendingLifeCommand.ExecuteAsync(gameplayParameters);
				// Gameplay loads only when a life was actually spent; otherwise the routine just
				// ends.
				if (trySpendingLifeCommand.WasSuccessful) {
					this._applicationSignals.loadGameplaySignal.Dispatch(gameplayParameters);
				}
			}
			
		}

		private void TrackFunnelLevelSelected(NodePath nodePath)
		{
			var nodePathString = nodePath.ToString();
			if (NODE_PATH_TO_FUNNEL_STEP_SELECTED.ContainsKey(nodePathString))
			{
				var step = NODE_PATH_TO_FUNNEL_STEP_SELECTED[nodePathString];
				_commandFactory.Get<TrackFunnelCommand>().Execute(step);
			}
		}

		private void TrackFunnelTapPlay(TierPath tierPath)
		{
			var tierPathString = tierPath.ToString();
			if (TIER_PATH_TO_FUNNEL_STEP_TAP_PLAY.ContainsKey(tierPathString))
			{
				var step = TIER_PATH_TO_FUNNEL_STEP_TAP_PLAY[tierPathString];
				_commandFactory.Get<TrackFunnelCommand>().Execute(step);
			}
		}
	}
}
