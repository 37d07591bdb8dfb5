/*
 * Routes a building tap to the selection command for that building's type, as read from the city
 * model, and waits for that command to finish. A breadcrumb naming the node is recorded first.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class HandleBuildingSelectedCommand : BaseAsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public CityModel _cityModel { private get; set; }
        [Inject] public ICityEngine _cityEngine { private get; set; }

        public Coroutine ExecuteAsync(NodePath nodePath, BuildingSelectionType selectionType)
        {
            SBDebug.AddBreadcrumb("HandleBuildingSelected " + nodePath.ToString());
            return StartCoroutine(Run(nodePath, selectionType));
        }

        IEnumerator Run(NodePath nodePath, BuildingSelectionType selectionType)
        {
            BuildingType type = _cityModel.GetBuildingType(nodePath);
            switch (type)
            {
                case BuildingType.Monument:
                    yield return _commandFactory.Get<SelectMonumentCommand>().ExecuteAsync(nodePath);
                    break;
                case BuildingType.Restaurant:
                    yield return _commandFactory.Get<SelectRestaurantCommand>().ExecuteAsync(nodePath);
                    break;
                case BuildingType.Roadblock:
                    yield return _commandFactory.Get<SelectRoadblockCommand>().ExecuteAsync(nodePath);
                    break;
                case BuildingType.Trader:
                    yield return _commandFactory.Get<SelectTraderCommand>().ExecuteAsync(nodePath);
                    break;
                case BuildingType.Factory:
                    // Only factories receive the selection type; the other commands take just the
                    // node.
                    yield return _commandFactory.Get<SelectFactoryCommand>().ExecuteAsync(nodePath, selectionType);
                    break;
                default:
                    // Any building type without a case here fails with this exception, so a new
                    // type needs its own case.
                    throw new UnityException("Unsupported building type " + type + " selected!");
            }
        }
    }
}
