/*
 * Template for commands that change the lives count. Execute reads the current LivesModel and lets
 * the subclass's ChangeLives edit it in place. Only when the count differs afterwards does it save
 * user data and send the updated model to the UI.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using System;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public abstract class BaseChangeLivesCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public ApplicationSignals _applicationSignals { private get; set; }


        public void Execute(DateTime now)
        {
            LivesModel livesModel = _userDataModel.inventory.livesModel;
            int oldLives = livesModel.lives;
            ChangeLives(livesModel, now);
            int newLives = livesModel.lives;

            // Only the lives count is compared, so a change made only to nextIncrementTime is
            // neither saved nor dispatched here.
            if (newLives != oldLives)
            {
                _commandFactory.Get<SaveUserDataCommand>().Execute();
                _applicationSignals.toUI.updateLivesSignal.Dispatch(livesModel);
            }
        }

        protected abstract void ChangeLives(LivesModel livesModel, DateTime now);
    }
}
