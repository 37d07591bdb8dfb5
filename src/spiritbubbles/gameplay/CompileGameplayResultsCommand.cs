/*
 * Builds the results snapshot for a finished level by copying values out of the injected level,
 * score, objectives, cannon, companion and statistics models into one GameplayResultsParameters.
 * Rewards and gathered resources are filled only when the objectives are complete, and the cannon
 * counts come from different fields depending on that outcome. The other fields are filled for
 * both outcomes.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {
    public class CompileGameplayResultsCommand : BaseCommand {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public ObjectivesModel _objectivesModel { private get; set; }

        [Inject]
        public CannonModel _cannonModel { private get; set; }

        [Inject]
        public LevelModel _levelModel { private get; set; }

        [Inject]
        public ScoreModel _scoreModel { private get; set; }

        [Inject]
        public CompanionModel _companionModel { private get; set; }

        [Inject]
        public GameStatisticsModel _gameStatisticsModel { private get; set; }

        [Inject]
        public ILevelScrollEngine _levelScrollEngine { private get; set; }

        public GameplayResultsParameters Execute() {
            var gameplayResults = new GameplayResultsParameters();
            gameplayResults.startParameters = _levelModel.gameplayParameters;
            gameplayResults.score = _scoreModel.score;
            var isComplete = _objectivesModel.IsComplete;
            gameplayResults.isObjectiveComplete = isComplete;

            // On a completed level the before-fireworks shot counters are reported, instead of the
            // running totals that a failed level reports.
            if(isComplete) {
                gameplayResults.oneTimeRewards = _levelModel.gameplayParameters.potentialOneTimeRewards;
                // Gathered resources are computed only here, by a separate command from the
                // factory. On a failed level gatheredResources stays at whatever the new
                // parameters object starts with, and the result panels treat null or empty as
                // nothing gathered.
                gameplayResults.gatheredResources = _commandFactory.Get<CalculateGatheredResourcesCommand>().Execute();
                gameplayResults.collectedBuilder = _levelModel.gameplayParameters.builderReward;
                gameplayResults.cannonResults.shotsFired = _cannonModel.shotsFiredBeforeFireworks;
                gameplayResults.cannonResults.shotsLeft = _cannonModel.shotsLeftBeforeFireworks;
            }
            else {
                gameplayResults.cannonResults.shotsFired = _cannonModel.shotsFired;
                gameplayResults.cannonResults.shotsLeft = _cannonModel.shotsLeft;
            }

            // From here on every field is filled whatever the outcome, including the completion
            // percent read from the scroll engine at the time of the call.
            gameplayResults.cannonResults.shotsGiven = _cannonModel.numberOfShotsFromLevelConfig;
            gameplayResults.cannonResults.extraShotsBought = _cannonModel.extraShotsBought;
            gameplayResults.objectiveResults.objectiveType = _objectivesModel.objectiveType;
            gameplayResults.objectiveResults.goal = _objectivesModel.goal;
            gameplayResults.objectiveResults.progress = _objectivesModel.progress;
            gameplayResults.companionResults.powerUpType = _companionModel.powerUpType;
            gameplayResults.percentComplete = _levelScrollEngine.GetLevelCompletionPercent();
            gameplayResults.gameStatistics = _gameStatisticsModel.statistics;
            return gameplayResults;
        }
    }
}
