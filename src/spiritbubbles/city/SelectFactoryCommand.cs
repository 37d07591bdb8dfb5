/*
 * Handles a tap on a factory. On a built factory, a tap on the building collects its resources and
 * a tap on the upgrade button opens the upgrade dialog. On an unbuilt factory, it opens either the
 * not-enough-builders dialog or the build dialog. Each sub-flow runs on the shared coroutine
 * runner, and this command waits for it.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class SelectFactoryCommand : BaseAsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public CityModel _cityModel { private get; set; }
        [Inject] public ICityEngine _cityEngine { private get; set; }
        [Inject] public IBlockInputEngine _blockInputEngine { private get; set; }
        [Inject] public CoroutineRunner _coroutineRunner { private get; set; }

        public Coroutine ExecuteAsync(NodePath nodePath, BuildingSelectionType selectionType)
        {
            return StartCoroutine(Run(nodePath, selectionType));
        }

        IEnumerator Run(NodePath nodePath, BuildingSelectionType selectionType)
        {
            if (_cityModel.IsBuildingBuilt(nodePath))
            {
                // Only the Building and UpgradeButton selection types are handled; any other value
                // throws.
                switch (selectionType)
                {
                    case BuildingSelectionType.Building:
                        _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.SMALL_BUTTON_CLICK);
                        yield return _coroutineRunner.StartRoutine(CollectResources(nodePath));
                        break;
                    case BuildingSelectionType.UpgradeButton:
                        _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.City.FACTORY_SELECTED);
                        yield return _coroutineRunner.StartRoutine(ShowUpgradeDialog(nodePath));
                        break;
                    default:
                        throw new UnityException("Unknown selection type: " + selectionType);
                }
            }
            else
            {
                _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.City.FACTORY_SELECTED);
                yield return _coroutineRunner.StartRoutine(ShowUnbuiltDialog(nodePath));
            }
        }

        IEnumerator CollectResources(NodePath nodePath)
        {
            CollectFactoryResourcesCommand collectResourcesCommand = _commandFactory.Get<CollectFactoryResourcesCommand>();
            yield return collectResourcesCommand.ExecuteAsync(nodePath);

            // With nothing collected, no input lock or count-up happens, only the label below.
            if (!collectResourcesCommand.netResources.IsEmpty())
            {
                // Input stays blocked from here through the count-up and label, until the unlock
                // below.
                BlockInputToken blockToken = _blockInputEngine.LockInput("CollectResources");

                // The city view is refreshed from the model before the building's screen rect is
                // read.
                _cityEngine.UpdateCity(_cityModel);
                // The rect centre in screen space is where the resource count-up starts.
                Rect factoryRect = _cityEngine.ScreenRectOfBuildingNode(nodePath);
                yield return SceneRoot.GetInstance<ResourceBarRoot>().CountUpResources(collectResourcesCommand.netResources, factoryRect.center);
                // Only the first resource entry's amount is shown; with several kinds collected,
                // the rest are not in the label.
                int amount = collectResourcesCommand.netResources.GetResources()[0].amount;
                _cityEngine.ShowInfoLabel(L.Format(LocaKeys.GENERAL_plus_label, amount), 1f, nodePath);

                _blockInputEngine.UnlockInput(blockToken);
            }
            else
            {
                _cityEngine.ShowInfoLabel("Hold on, producing more!", 1f, nodePath);
            }
        }

        IEnumerator ShowUpgradeDialog(NodePath nodePath)
        {
            yield return _commandFactory.Get<ShowBuildDialogCommand<UpgradeFactoryDialogRoot>>().ExecuteAsync(nodePath);
        }

        IEnumerator ShowUnbuiltDialog(NodePath nodePath)
        {
            int buildersCollected = _cityModel.GetAmountOfBuildersCollectedForBuilding(nodePath);
            int buildersNeeded = _cityModel.GetAmountOfBuildersNeededForBuilding(nodePath);

            // Equal counts are enough: 3 of 3 builders opens the build dialog.
            if (buildersCollected < buildersNeeded)
            {
                yield return _commandFactory.Get<ShowModalDialogCommand<NotEnoughBuildersDialogRoot>>().ExecuteAsync(dialog =>
                {
                    // Runs when the dialog is configured, so the builder type is read at that
                    // moment.
                    BuildingType builderType = _cityModel.GetBuilderDependentConfig(nodePath).GetBuilderType();
                    dialog.Configure(nodePath, builderType);
                });
            }
            else
            {
                yield return _commandFactory.Get<ShowBuildDialogCommand<BuildFactoryDialogRoot>>().ExecuteAsync(nodePath);
            }
        }
    }
}
