/*
 * Times an operation in two calls. Start may begin a PerformanceTracker and returns the command
 * itself so it can be kept until Stop. Stop then reports the measurement to the tracking service.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class TrackPerformanceCommand : BaseCommand
    {
        [Inject]
        public ITrackingService _trackingService { private get; set; }

        [Inject]
        public FeatureFlags _featureFlags { private get; set; }
        
        private PerformanceTracker _performanceTracker;

        public TrackPerformanceCommand Start(string operation, string parameter, bool isDryRun)
        {
            // Nothing is started when the feature flag is off or the run is a dry run. Stop then
            // finds a null tracker and reports nothing.
            if (_featureFlags.trackPerformance && !isDryRun)
            {
                _performanceTracker = PerformanceTracker.Run(operation, parameter, 0.1f);
            }
            return this;
        }

        public void Stop()
        {
            if (_performanceTracker != null)
            {
                _trackingService.TrackPerformance(_performanceTracker.StopTracker());
            }
        }
    }
}
