/*
 * Shows a build-style dialog for one node and plays out its result. The dialog is configured with
 * the node, and its BuildResult is read after it closes. Input is then locked. If the building was
 * built or upgraded, the camera focuses the node and the coin and resource count-ups start. The
 * city is refreshed and the construction animation plays. In every case the city is refreshed
 * again and input unlocked.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class ShowBuildDialogCommand<TDialogRoot> : BaseAsyncCommand where TDialogRoot : BaseBuildDialogRoot
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public IBlockInputEngine _blockInputEngine { private get; set; }
        [Inject] public ICityEngine _cityEngine { private get; set; }
        [Inject] public CityModel _cityModel { private get; set; }

        public Coroutine ExecuteAsync(NodePath nodePath)
        {
            return StartCoroutine(Run(nodePath));
        }

        IEnumerator Run(NodePath nodePath)
        {
            var showDialogCommand = _commandFactory.Get<ShowModalDialogCommand<TDialogRoot, BaseBuildDialogRoot.BuildResult>>();
            yield return showDialogCommand.ExecuteAsync(dialogRoot => { dialogRoot.Configure(nodePath); });

            BaseBuildDialogRoot.BuildResult userAction = showDialogCommand.UserAction;
            // The lock is labelled with the concrete generic type's name.
            BlockInputToken blockToken = _blockInputEngine.LockInput(GetType().ToString());
            if (userAction.buildResultType == BaseBuildDialogRoot.BuildResult.BuildResultType.WasBuilt ||
                userAction.buildResultType == BaseBuildDialogRoot.BuildResult.BuildResultType.WasUpgraded)
            {
                yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(nodePath);

                Rect buildingRect = _cityEngine.ScreenRectOfBuildingNode(nodePath);
                Coroutine countUpCoinsRoutine = null;
                // No coin count-up starts when the net coin change is zero; that coroutine then
                // stays null.
                if (userAction.netCoins != 0)
                {
                    countUpCoinsRoutine = SceneRoot.GetInstance<ResourceBarRoot>().CountUpCoins(userAction.netCoins, buildingRect.center);
                }
                // The count-ups start before the animation and run alongside it; the yields below
                // only wait for them to finish.
                Coroutine countUpResourcesRoutine = SceneRoot.GetInstance<ResourceBarRoot>().CountUpResources(userAction.netResources, buildingRect.center);

                // Applying the model first gives the construction animation the updated building
                // to play on.
                _cityEngine.UpdateCity(_cityModel);
                yield return _cityEngine.PlayBuildingConstructionAnimation(nodePath);

                yield return countUpResourcesRoutine;
                if (countUpCoinsRoutine != null)
                {
                    yield return countUpCoinsRoutine;
                }
            }

            // Runs for every result, including a closed dialog with nothing built.
            _cityEngine.UpdateCity(_cityModel);

            _blockInputEngine.UnlockInput(blockToken);
        }
    }
}
