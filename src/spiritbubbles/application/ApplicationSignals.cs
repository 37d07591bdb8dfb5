/*
 * Holds the data passed between application-level flows and the signals that carry it.
 * GameplayStartParameters describes a level to play. GameplayResultsParameters carries the outcome
 * back and keeps the start parameters it came from. ApplicationSignals is bound as a cross-context
 * singleton, so every context dispatches and listens on the same signal objects.
 */
using Alsanor.Signals;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.gameplay;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.application
{
    public class GameplayStartParameters
    {
        public string levelName;
        public TierPath tierPath;
        public LevelTierRewards potentialOneTimeRewards;
        public BuilderTierConfig builderReward;
        public string backgroundId;
        /// <summary>
        /// These two collections start non-null, so readers need no null check. The other fields
        /// have no initializer and start as null.
        /// </summary>
        public ResourceRewards resourceRewards = new ResourceRewards();
        public LevelTierOverrides overrides = new LevelTierOverrides();
    }

    public class GameplayResultsParameters
    {
        /// <summary>
        /// The same start parameters object that began the level, so the results can be matched
        /// back to the level and tier that were played.
        /// </summary>
        public GameplayStartParameters startParameters;

        // overall results
        public bool isObjectiveComplete;
        public int score;
        public LevelTierRewards oneTimeRewards;
        public BuilderTierConfig collectedBuilder;
        public int percentComplete;
        public GameStatistics gameStatistics;

        // extra results
        public ResourceCollection gatheredResources = new ResourceCollection();

        public CannonResults cannonResults;
        public ObjectiveResults objectiveResults;
        public CompanionResults companionResults;

        /// <summary>
        /// These are value-type structs: copying one copies its numbers, and a default instance is
        /// all zeros.
        /// </summary>
        public struct CannonResults
        {
            public int shotsGiven;
            public int shotsFired;
            public int shotsLeft;
            public int extraShotsBought;
        }

        public struct ObjectiveResults
        {
            public ObjectiveType objectiveType;
            public int progress;
            public int goal;
        }

        public struct CompanionResults
        {
            public PowerUpType powerUpType;
        }
    }

    public class ApplicationSignals
    {
        public readonly Signal<GameplayStartParameters> loadGameplaySignal = new Signal<GameplayStartParameters>();
        public readonly Signal loadWorldSignal = new Signal();
        public readonly Signal<GameplayResultsParameters> loadCitySignal = new Signal<GameplayResultsParameters>();

        public readonly Signal loadDebugListOfLevelsSignal = new Signal();
        
        public readonly ToUI toUI = new ToUI();

        /// <summary>
        /// Signals aimed at the UI are grouped here; updateLivesSignal carries a LivesModel.
        /// </summary>
        public class ToUI
        {
            public readonly Signal<LivesModel> updateLivesSignal = new Signal<LivesModel>();
        }
    }
}
