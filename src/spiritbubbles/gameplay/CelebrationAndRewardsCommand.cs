/*
 * Grants a finished level's one-time rewards and gathered resources, then adds a life stamped with
 * the current UTC time and stores the level's progress. Progress is saved only when the level has
 * a valid tier path; it records the current score for that tier at the path's node.
 */
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class CelebrationAndRewardsCommand : BaseCommand
    {
        [Inject] public CommandFactory _commandFactory { protected get; set; }
        [Inject] public LevelModel _levelModel { private get; set; }
        [Inject] public ScoreModel _scoreModel { private get; set; }

        public void Execute(GameplayResultsParameters gameplayResultsParameters)
        {
            _commandFactory.Get<AwardOneTimeLevelRewardsCommand>().Execute(gameplayResultsParameters.oneTimeRewards);
            _commandFactory.Get<AwardGatheredResourcesCommand>().Execute(gameplayResultsParameters.gatheredResources);
            _commandFactory.Get<AddLiveCommand>().Execute(System.DateTime.UtcNow);
            SaveProgress();
        }

        void SaveProgress()
        {
            int score = _scoreModel.score;
            TierPath tierPath = _levelModel.gameplayParameters.tierPath;
            // A level without a valid tier path still gets its rewards but stores no progress.
            if (tierPath.IsValid())
            {
                NodePath nodePath = tierPath.nodePath;
                LevelProgress levelProgress = new LevelProgress(tierPath.tier, score);
                _commandFactory.Get<SetLevelProgressCommand>().Execute(nodePath, levelProgress);
            }
        }
    }
}
