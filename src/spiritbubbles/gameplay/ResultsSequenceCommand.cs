/*
 * Shows the end-of-round results and then leaves gameplay. A won round plays the win sound and
 * shows the results dialog, records a funnel step when the level is listed in the table, and goes
 * to the city. A lost round shows the lost dialog and then goes to the city or restarts the level,
 * depending on the player's choice; any other action throws. Funnel steps come from a static table
 * keyed by the string form of the tier path.
 */
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class ResultsSequenceCommand : BaseAsyncCommand
    {
        /// <summary>
        /// Keys must match TierPath.ToString() exactly; a path that is not in the table records no
        /// funnel step. One table is shared by every instance.
        /// </summary>
        private static Dictionary<string, FunnelStep> TIER_PATH_TO_FUNNEL_STEP = new Dictionary<string, FunnelStep>()
        {
            {"001-001-001-1", FunnelStep.level1_end_claim},
            {"001-001-002-1", FunnelStep.level2_end_claim},
            {"001-001-003-1", FunnelStep.level3_end_claim},
            {"001-001-004-1", FunnelStep.level4_end_claim},
            {"001-001-004-2", FunnelStep.level4_2_end_claim},
            {"001-001-005-1", FunnelStep.level5_end_claim},
            {"001-001-006-1", FunnelStep.level6_end_claim},
            {"001-001-007-1", FunnelStep.level7_end_claim},
            {"001-001-008-1", FunnelStep.level8_end_claim},
            {"001-001-009-1", FunnelStep.level9_end_claim},
            {"001-001-010-1", FunnelStep.level10_end_claim},
            {"001-001-011-1", FunnelStep.level11_end_claim},
            {"001-001-012-1", FunnelStep.level12_end_claim},
        };

        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public ScoreModel _scoreModel { private get; set; }
        [Inject] public IBuilderDescriptionsConfig _builderDescriptionsConfig { private get; set; }

        /// <summary>
        /// Returns the started coroutine, so EndState can yield until the player's choice has been
        /// acted on.
        /// </summary>
        public Coroutine ExecuteAsync(GameplayResultsParameters gameplayResultsParameters)
        {
            return StartCoroutine(Run(gameplayResultsParameters));
        }

        protected System.Collections.IEnumerator Run(GameplayResultsParameters gameplayResultsParameters)
        {
            // The sound depends only on isObjectiveComplete, the same flag that picks the dialog
            // below.
            string sound = gameplayResultsParameters.isObjectiveComplete ? Sounds.Gameplay.LEVEL_WON : Sounds.Gameplay.LEVEL_LOST;
            _commandFactory.Get<PlaySoundCommand>().Execute(sound, true);

            if (gameplayResultsParameters.isObjectiveComplete)
            {
                var showGameplayResultsDialogCommand = _commandFactory.Get<ShowModalDialogCommand<GameplayResultsRoot>>();
                yield return showGameplayResultsDialogCommand.ExecuteAsync(root =>
                {
                    root.Configure(gameplayResultsParameters);
                });
                // The funnel step is tracked after the dialog closes, just before leaving for the
                // city.
                TrackFunnel();
                _commandFactory.Get<LeaveGameplayCommand>().Execute(LeaveGameplayCommand.Action.GoToCity, gameplayResultsParameters);
            }
            else
            {
                var lostDialogCommand = _commandFactory.Get<ShowModalDialogCommand<GameplayLostDialogRoot, GameplayLostDialogRoot.UserAction>>();
                yield return lostDialogCommand.ExecuteAsync(root => { root.Configure(gameplayResultsParameters); });

                var userAction = lostDialogCommand.UserAction;
                // The action is read only after the dialog coroutine has finished, when the
                // player's choice is known.
                HandleLostDialogUserAction(gameplayResultsParameters, userAction);
            }
        }
        
        private void HandleLostDialogUserAction(GameplayResultsParameters gameplayResultsParameters, GameplayLostDialogRoot.UserAction userAction)
        {
            switch (userAction)
            {
                case GameplayLostDialogRoot.UserAction.GoToCity:
                    if (gameplayResultsParameters.isObjectiveComplete)
                    {
                        TrackFunnel();
                    }

                    _commandFactory.Get<LeaveGameplayCommand>().Execute(LeaveGameplayCommand.Action.GoToCity, gameplayResultsParameters);
                    break;
                
                case GameplayLostDialogRoot.UserAction.Restart:
                    _commandFactory.Get<LeaveGameplayCommand>().Execute(LeaveGameplayCommand.Action.Restart, gameplayResultsParameters);
                    break;
                    
                default:
                    // Any action other than GoToCity or Restart throws instead of quietly leaving
                    // gameplay.
                    throw new UnityException("Unknown user action: " + userAction);
            }
        }

        private void TrackFunnel()
        {
            TierPath tierPath = _levelModel.gameplayParameters.tierPath;
            // An invalid tier path is skipped before it is formatted, so it never reaches the
            // lookup.
            if (tierPath.IsValid())
            {
                string tierPathString = tierPath.ToString();
                // Example: a path whose string is "001-001-004-2" maps to level4_2_end_claim; a
                // path that is not listed is ignored without error.
                if (TIER_PATH_TO_FUNNEL_STEP.ContainsKey(tierPathString))
                {
                    FunnelStep funnelStep = TIER_PATH_TO_FUNNEL_STEP[tierPathString];
                    _commandFactory.Get<TrackFunnelCommand>().Execute(funnelStep);
                }
            }
        }
    }
}
