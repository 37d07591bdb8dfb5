/*
 * Records a level result for the city named by the node path, then saves user data. A first result
 * is stored as given. Later results are merged with the stored one through
 * LevelProgress.MergeLevelProgress, so neither tier nor highscore goes down.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class SetLevelProgressCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { protected get; set; }


        public void Execute(NodePath nodePath, LevelProgress newProgress)
        {
            // Assumes progress is loaded and GetCityProgress returns a city; nothing here checks
            // for null.
            CityProgress cityProgress = _userDataModel.progress.GetCityProgress(nodePath.city);
            LevelProgress oldProgress = cityProgress.GetLevelProgress(nodePath);

            LevelProgress progressToUpdateModelWith = null;
            if (oldProgress == null)
                progressToUpdateModelWith = newProgress;
            else
                progressToUpdateModelWith = LevelProgress.MergeLevelProgress(oldProgress, newProgress);
            
            cityProgress.SetLevelProgress(nodePath, progressToUpdateModelWith);

            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
    }
}
