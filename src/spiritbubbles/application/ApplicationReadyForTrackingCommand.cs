/*
 * Tells the injected tracking service that the application is ready, handing it the injected
 * parameter provider. The command keeps no state and only forwards this one call.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class ApplicationReadyForTrackingCommand : BaseCommand
    {
        [Inject]
        public ITrackingService _trackingService { private get; set; }

        [Inject]
        public ApplicationTrackingParameterProvider _applicationTrackingParameterProvider { private get; set; }


        public void Execute()
        {   
            _trackingService.OnApplicationIsReady(_applicationTrackingParameterProvider);
        }
    }
}
