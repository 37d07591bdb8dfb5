/*
 * Scene component that exposes three injected services to code that does not use injection. The
 * bootstrap fills its properties. FindInstance locates it by scene search and returns null if none
 * exists.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public class ApplicationServicesHolder : MonoBehaviour
    {
        [Inject]
        public ConfigService ConfigService { get; set; }
        [Inject]
        public ITrackingService TrackingService  { get; set;}
        [Inject]
        public IPaymentService PaymentService  { get; set;}

        public static ApplicationServicesHolder FindInstance()
        {
            return FindObjectOfType<ApplicationServicesHolder>();
        }
    }
}
