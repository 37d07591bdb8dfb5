using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Adds the resources gathered in a level to the current city, on this device's share, and
    /// saves.
    /// </summary>
    public class AwardGatheredResourcesCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public void Execute(ResourceCollection gatheredResources)
        {
            CityProgress cityProgress = _userDataModel.progress.GetCurrentCityProgress();
            foreach (Resource resource in gatheredResources)
            {
                cityProgress.gatheredResources.AddResource(resource);
            }
            cityProgress.InvalidateCachedResources();
            _commandFactory.Get<SaveUserDataCommand>().Execute();
        }
    }
}
