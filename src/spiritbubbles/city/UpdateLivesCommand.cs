/*
 * Grants each life whose refill time has passed, one interval at a time. It stops when lives are
 * full or the next refill lies in the future. LivesController runs it every second.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using System;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class UpdateLivesCommand : BaseCommand
    {
        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public ConfigService _configService { private get; set; }


        public void Execute(DateTime now)
        {
            // Without an inventory, for example before user data is loaded, there is nothing to
            // update.
            if (_userDataModel.inventory == null)
                return;

            LivesConfig livesConfig = _configService.GetConfig<LivesConfig>();
            LivesModel livesModel = _userDataModel.inventory.livesModel;

            while (!livesConfig.IsFull (livesModel.lives) && livesModel.nextIncrementTime <= now)
            {
                // Moving forward from the old due time, not from now, keeps later refills on the
                // same schedule. Example: interval 600 s, due at 10:00, now 10:25, lives 3 of 5.
                // The due time moves to 10:10 and then 10:20 while lives reach 5.
                livesModel.nextIncrementTime = livesModel.nextIncrementTime.AddSeconds(livesConfig.incrementTimeIntervalSeconds);
                _commandFactory.Get<AddLiveCommand>().Execute(now);
            }
        }
    }
}
