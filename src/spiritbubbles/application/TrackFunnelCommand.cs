/*
 * Forwards a single funnel step to the injected tracking service; the command keeps no state of
 * its own.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class TrackFunnelCommand : BaseCommand
    {
        [Inject]
        public ITrackingService _trackingService { private get; set; }

        public void Execute(FunnelStep step)
        {
            _trackingService.TrackFunnel(step);
        }
    }
}
