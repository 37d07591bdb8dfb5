/*
 * Raises the lives count by one, never above the configured maximum. Saving and notifying the UI
 * are left to BaseChangeLivesCommand.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using System;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class AddLiveCommand : BaseChangeLivesCommand
    {
        [Inject]
        public ConfigService _configService { private get; set; }

        protected override void ChangeLives(LivesModel livesModel, DateTime now)
        {
            LivesConfig livesConfig = _configService.GetConfig<LivesConfig>();
            livesModel.lives++;
            // The clamp runs after the increment. With livesMax 5 and lives 5, lives becomes 6 and
            // then 5 again, so the base class sees no change.
            livesModel.lives = Math.Min(livesModel.lives, livesConfig.livesMax);
        }
    }
}
