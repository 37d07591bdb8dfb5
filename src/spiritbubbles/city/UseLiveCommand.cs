/*
 * Takes one life, never going below zero, and starts the refill timer when the life is taken from
 * a full count.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using System;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class UseLiveCommand : BaseChangeLivesCommand
    {

        [Inject]
        public ConfigService _configService { private get; set; }

        protected override void ChangeLives(LivesModel livesModel, DateTime now)
        {
            LivesConfig livesConfig = _configService.GetConfig<LivesConfig>();
            // Restarts the timer only from full, because below full UpdateLivesCommand is already
            // advancing it. Example: with a maximum of 5, using a life at 5 sets the next refill
            // to now plus the interval.
            if (livesConfig.IsFull(livesModel.lives))
            {
                livesModel.nextIncrementTime = now.AddSeconds(livesConfig.incrementTimeIntervalSeconds);
            }
            livesModel.lives--;
            livesModel.lives = Mathf.Max(0, livesModel.lives);
        }
    }
}
