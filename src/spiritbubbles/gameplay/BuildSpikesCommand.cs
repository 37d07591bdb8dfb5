/*
 * Hands each spike config to the spikes engine together with a new SpikesData; no spike state is
 * kept in a model here.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildSpikesCommand : BaseCommand
    {
        [Inject]
        public ISpikesEngine _spikesEngine { private get; set; }

        public void Execute(config.LevelConfig levelConfig)
        {
            foreach(var spike in levelConfig.spikes)
            {
                _spikesEngine.CreateSpikes(new SpikesEngine.CreateSpikesVO(spike, new SpikesData()));
            }
        }
    }
}
