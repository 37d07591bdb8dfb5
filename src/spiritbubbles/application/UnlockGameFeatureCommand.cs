/*
 * Unlocks a game feature in the user's progress and saves user data, but only while the feature is
 * still locked, so repeated calls for the same feature unlock and save at most once.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.city;

namespace alsanor.spiritbubbles.application
{
    public class UnlockGameFeatureCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public void Execute(GameFeatureType feature)
        {
            if (!_userDataModel.progress.IsFeatureUnlocked(feature))
            {
                _userDataModel.progress.UnlockGameFeature(feature);
                _commandFactory.Get<SaveUserDataCommand>().Execute();
            }
        }
    }
}
