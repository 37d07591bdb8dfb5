/*
 * Starts the application from a scene component. On Awake it creates the ApplicationContext and
 * binds several things into it: configs and engines assigned in the inspector, services found in
 * the scene, and singleton services. It then starts the context, injects into three scene objects
 * and calls ApplicationRoot.OnPostConstruct. Finally it initialises four services and launches the
 * ApplicationController. Bindings marked CrossContext can be resolved from other contexts too; the
 * others stay local to this context.
 */
using UnityEngine;
using strange.extensions.injector.api;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class ApplicationContextBootstrap : ContextView
    {
        public CoroutineRunner coroutineRunner;
        public ApplicationRoot applicationRoot;
        public FeatureFlagsContainer featureFlagsContainer;
        public ApplicationServicesHolder applicationServicesHolder;

        [Header("Description configs")]
        public ResourceDescriptionConfig resourceDescriptions;
        
        public CoinsShopDescriptionsConfig coinsShopDescriptions;
        public BuilderDescriptionsConfig builderDescriptions;

        [Header("Engines")]
        public TimerServiceEngine timerServiceEngine;
        public AudioEngine audioEngine;
        public BlockInputEngine blockInputEngine;
        
        void Awake()
        {
            // Keeps this object and its components alive across scene loads.
            DontDestroyOnLoad(this);

            var context = new ApplicationContext(this);
            var injectionBinder = context.injectionBinder;

            injectionBinder.Bind<IResourceDescriptionConfig>().ToValue(resourceDescriptions).CrossContext();
            injectionBinder.Bind<ICoinsShopDescriptionsConfig>().ToValue(coinsShopDescriptions).CrossContext();
            injectionBinder.Bind<IBuilderDescriptionsConfig>().ToValue(builderDescriptions).CrossContext();

            // Located by searching the loaded scenes rather than assigned in the inspector, as are
            // the payment and Helpshift services below.
            var trackingService = FindObjectOfType<TrackingService>();
            injectionBinder.Bind<ITrackingService>().ToValue(trackingService).CrossContext();
            injectionBinder.Bind<ApplicationTrackingParameterProvider>().ToSingleton();
            injectionBinder.Bind<CoroutineRunner>().ToValue(coroutineRunner);
            injectionBinder.Bind<ApplicationRoot>().ToValue(applicationRoot);
            // Binds the FeatureFlags object held inside the container, not the container itself;
            // that same object receives injection after Start.
            injectionBinder.Bind<FeatureFlags>().ToValue(featureFlagsContainer.featureFlags).CrossContext();
            injectionBinder.Bind<ApplicationServicesHolder>().ToValue(applicationServicesHolder);

            injectionBinder.Bind<ITimerServiceEngine>().ToValue(timerServiceEngine).CrossContext();
            injectionBinder.Bind<IAudioEngine>().ToValue(audioEngine).CrossContext();
            injectionBinder.Bind<IBlockInputEngine>().ToValue(blockInputEngine);

            // Each of these four resolves to one shared instance, which is fetched and initialised
            // in LaunchApplication.
            injectionBinder.Bind<ConfigService>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalUserDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<RemoteUserDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<ContentService>().ToSingleton().CrossContext();

            var paymentService = FindObjectOfType<PaymentService>();
            injectionBinder.Bind<IPaymentService>().ToValue(paymentService).CrossContext();
            // Create the listener for the payment engine
            injectionBinder.Bind<PaymentServiceListener>().ToSingleton();

            var helpshiftService = FindObjectOfType<HelpshiftService>();
            injectionBinder.Bind<IHelpshiftService>().ToValue(helpshiftService).CrossContext();

            context.Start();

            // These objects come from the scene rather than from the injector, so their [Inject]
            // members are filled explicitly here. The three properties on
            // ApplicationServicesHolder are set this way.
            injectionBinder.injector.Inject(applicationRoot);
            injectionBinder.injector.Inject(featureFlagsContainer.featureFlags);
            injectionBinder.injector.Inject(applicationServicesHolder);

            // Called after injection, so ApplicationRoot's injected members are already set when
            // it runs.
            applicationRoot.OnPostConstruct();

            LaunchApplication(injectionBinder);
        }

        /// <summary>
        /// Initialises the config, local user data, remote user data and content services in that
        /// order. It then launches the ApplicationController resolved from the binder.
        /// </summary>
        void LaunchApplication(ICrossContextInjectionBinder injectionBinder)
        {
            injectionBinder.GetInstance<ConfigService>().Init();
            injectionBinder.GetInstance<LocalUserDataService>().Init();
            injectionBinder.GetInstance<RemoteUserDataService>().Init();
            injectionBinder.GetInstance<ContentService>().Init();

            injectionBinder.GetInstance<ApplicationController>().Launch();
        }
    }
}
