/*
 * Shows the pre-level objective dialog. The root passes the level config to BeforeGamePanel, which
 * fills in the objective icon and texts. Pressing continue dispatches the panel's signal, and the
 * root then reports a funnel step for the listed tier-1 levels and dismisses itself; the back
 * button cannot close it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.gameplay
{
	public class BeforeGamePanel : MonoBehaviour
	{
		public ObjectiveDescriptionsConfig objectiveDescriptionsConfig;
		public Image obvjectiveIcon;
		public TextMeshProUGUI objectiveTopLabel;
		public TextMeshProUGUI objectiveBottomLabel;
		public Button continueButton;

		public ButtonSignal ContinueButtonPressedSignal = new ButtonSignal();

		void Awake()
		{
			// Continue is routed through ContinueButtonPressedSignal so the root can listen to the
			// panel without touching the button.
			continueButton.onClick.AddListener(HandleContinueButtonPressed);
		}

		void HandleContinueButtonPressed()
		{
			ContinueButtonPressedSignal.Dispatch();
		}

		public void Configure(LevelConfig levelConfig)
		{
			// A missing config surfaces as a UnityException on the first Configure call rather
			// than as a null reference.
			if (objectiveDescriptionsConfig == null)
			{
				throw new UnityException("Objective descriptions config should be set");
			}

			obvjectiveIcon.sprite = objectiveDescriptionsConfig.GetConfig(levelConfig.objectiveType).progressBarIcon;
			objectiveTopLabel.text = LocalizationHelpers.GetObjectiveVerb(levelConfig.objectiveType);
			objectiveBottomLabel.text = LocalizationHelpers.GetObjectiveGoal(levelConfig.objectiveType, levelConfig.objectiveGoal);
		}
	}

	public class GameplayObjectiveDialogRoot : AnimatedModalSceneRoot
	{
		/// <summary>
		/// Maps tier-1 node path strings to funnel steps. Paths that are not listed are not
		/// tracked.
		/// </summary>
		private static Dictionary<string, FunnelStep> NODE_PATH_TO_FUNNEL_STEP = new Dictionary<string, FunnelStep>()
		{
			{ "001-001-001", FunnelStep.level1_ingame_continue},
			{ "001-001-002", FunnelStep.level2_ingame_continue},
			{ "001-001-003", FunnelStep.level3_ingame_continue}
		};

		public BeforeGamePanel beforeGamePanel;
		[Inject] public CommandFactory _commandFactory { private get; set; }
		[Inject] public LevelModel _levelModel { private get; set; }

		public override void OnPostConstruct()
		{
			beforeGamePanel.ContinueButtonPressedSignal.AddListener(HandleBeforeGamePlayContinueButtonPressed);
		}

		public void ShowLevelObjective(LevelConfig levelConfig)
		{
			beforeGamePanel.Configure(levelConfig);
		}

		void HandleBeforeGamePlayContinueButtonPressed()
		{
			TrackFunnel();
			Dismiss();
		}

		protected override bool HandleBackButton()
		{
			return false; // eat it! we should not be able to dismiss ourself
		}

		private void TrackFunnel()
		{
			TierPath levelPath = _levelModel.gameplayParameters.tierPath;
			// Only valid tier-1 paths whose node path string is a key in the map are reported. For
			// example, a tier-1 path printing as "001-001-002" sends level2_ingame_continue, and
			// any other path sends nothing.
			if (levelPath.IsValid())
			{
				if (levelPath.tier == 1)
				{
					string levelID = levelPath.nodePath.ToString();
					if (NODE_PATH_TO_FUNNEL_STEP.ContainsKey(levelID))
					{
						FunnelStep funnelStep = NODE_PATH_TO_FUNNEL_STEP[levelID];
						_commandFactory.Get<TrackFunnelCommand>().Execute(funnelStep);
					}
				}
			}
		}
	}
}
