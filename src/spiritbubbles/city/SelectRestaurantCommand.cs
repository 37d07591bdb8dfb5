/*
 * Handles a tap on a restaurant. A built one shows the already-built dialog. An unbuilt one opens
 * the build dialog only once enough builders are collected, and the not-enough-builders dialog
 * otherwise.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class SelectRestaurantCommand : BaseAsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public CityModel _cityModel { private get; set; }

        public Coroutine ExecuteAsync(NodePath nodePath)
        {
            return StartCoroutine(Run(nodePath));
        }

        IEnumerator Run(NodePath nodePath)
        {
            _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.City.RESTAURANT_SELECTED);
            if (_cityModel.IsBuildingBuilt(nodePath))
            {
                yield return _commandFactory.Get<ShowModalDialogCommand<AlreadyBuiltDialogRoot>>().ExecuteAsync(dialog =>
                {
                    dialog.Configure(nodePath);
                });
            }
            else
            {
                int buildersCollected = _cityModel.GetAmountOfBuildersCollectedForBuilding(nodePath);
                int buildersNeeded = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);

                // Equal counts pass: for example 2 collected of 2 needed goes to the build dialog.
                if (buildersCollected < buildersNeeded)
                {
                    yield return _commandFactory.Get<ShowModalDialogCommand<NotEnoughBuildersDialogRoot>>().ExecuteAsync(dialog =>
                    {
                        // The builder type comes from the config this building depends on and is
                        // handed to the dialog with the node.
                        BuildingType builderType = _cityModel.GetBuilderDependentConfig(nodePath).GetBuilderType();
                        dialog.Configure(nodePath, builderType);
                    });
                }
                else
                {
                    yield return _commandFactory.Get<ShowBuildDialogCommand<BuildRestaurantDialogRoot>>().ExecuteAsync(nodePath);
                }
            }
        }
    }
}
