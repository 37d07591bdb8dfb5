/*
 * Handles a tap on a monument. A built monument shows the end-of-content dialog if it ends the
 * city, and the already-built dialog otherwise. An unbuilt one opens the build dialog; if that
 * monument ends the city and is now built, the end-of-content dialog follows.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class SelectMonumentCommand : BaseAsyncCommand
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
            // Read before any dialog, because the unbuilt branch also needs it after the build
            // dialog closes.
            bool isLastMonumentInCity = _cityModel.IsBuildingEndOfCity(nodePath);
            if (_cityModel.IsBuildingBuilt(nodePath))
            {
                if (isLastMonumentInCity)
                {
                    yield return _commandFactory.Get<ShowModalDialogCommand<EndOfContentDialogRoot>>().ExecuteAsync();
                }
                else
                {
                    yield return _commandFactory.Get<ShowModalDialogCommand<AlreadyBuiltDialogRoot>>().ExecuteAsync(dialog =>
                    {
                        dialog.Configure(nodePath);
                    });
                }
            }
            else
            {
                yield return _commandFactory.Get<ShowBuildDialogCommand<BuildMonumentDialogRoot>>().ExecuteAsync(nodePath);

                // Built status is checked again because the player may have closed the build
                // dialog without building.
                if (isLastMonumentInCity && _cityModel.IsBuildingBuilt(nodePath))
                {
                    yield return _commandFactory.Get<ShowModalDialogCommand<EndOfContentDialogRoot>>().ExecuteAsync();
                }
            }
        }
    }
}
