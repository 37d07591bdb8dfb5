/*
 * Bridges city engine selection signals to commands. Listeners are added in OnPostConstruct and
 * removed in OnDeconstruct, so the handlers fire only between those calls. Level taps run their
 * command synchronously. Building taps start an asynchronous command, and the handler returns
 * without waiting for it.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class CityMapController : BaseCommandController
    {
        [Inject] public ICityEngine _cityEngine { private get; set; }

        protected override void OnPostConstruct()
        {
            _cityEngine.LevelSelectedSignal.AddListener(HandleLevelSelected);
            _cityEngine.BuildingSelectedSignal.AddListener(HandleBuildingSelected);

        }

        protected override void OnDeconstruct()
        {
            _cityEngine.LevelSelectedSignal.RemoveListener(HandleLevelSelected);
            _cityEngine.BuildingSelectedSignal.RemoveListener(HandleBuildingSelected);
        }

        void HandleLevelSelected(NodePath nodePath)
        {
            _commandFactory.Get<HandleLevelSelectedCommand>().Execute(nodePath);
        }

        void HandleBuildingSelected(NodePath nodePath, BuildingSelectionType selectionType)
        {
            // The returned coroutine is discarded, so nothing here waits for the building flow to
            // finish.
            _commandFactory.Get<HandleBuildingSelectedCommand>().ExecuteAsync(nodePath, selectionType);
        }
    }
}
