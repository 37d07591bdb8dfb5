/*
 * Handles a tap on a trader. A built trader shows the already-built dialog; an unbuilt one opens
 * the trader dialog through the shared build-dialog flow, with no builder check.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class SelectTraderCommand : BaseAsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public CityModel _cityModel { private get; set; }

        public Coroutine ExecuteAsync(NodePath nodePath)
        {
            return StartCoroutine(Run(nodePath));
        }

        IEnumerator Run(NodePath nodePath)
        {
            _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.City.TRADER_SELECTED);
            if (_cityModel.IsBuildingBuilt(nodePath))
            {
                yield return _commandFactory.Get<ShowModalDialogCommand<AlreadyBuiltDialogRoot>>().ExecuteAsync(dialog =>
                {
                    dialog.Configure(nodePath);
                });
            }
            else
            {
                yield return _commandFactory.Get<ShowBuildDialogCommand<TraderDialogRoot>>().ExecuteAsync(nodePath);
            }
        }
    }
}
