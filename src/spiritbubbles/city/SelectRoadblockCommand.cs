/*
 * Handles a tap on a roadblock. It plays the monument selection sound, then shows the
 * already-built dialog if built, or the roadblock build dialog. Unlike restaurants and factories,
 * no builder count is checked before building.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class SelectRoadblockCommand : BaseAsyncCommand
    {
        [Inject] public CommandFactory _commandFactory { private get; set; }
        [Inject] public CityModel _cityModel { private get; set; }

        public Coroutine ExecuteAsync(NodePath nodePath)
        {
            return StartCoroutine(Run(nodePath));
        }

        IEnumerator Run(NodePath nodePath)
        {
            _commandFactory.Get<PlaySoundCommand>().Execute(Sounds.City.MONUMENT_SELECTED);
            if (_cityModel.IsBuildingBuilt(nodePath))
            {
                yield return _commandFactory.Get<ShowModalDialogCommand<AlreadyBuiltDialogRoot>>().ExecuteAsync(dialog =>
                {
                    dialog.Configure(nodePath);
                });
            }
            else
            {
                yield return _commandFactory.Get<ShowBuildDialogCommand<BuildRoadblockDialogRoot>>().ExecuteAsync(nodePath);
            }
        }
    }
}
