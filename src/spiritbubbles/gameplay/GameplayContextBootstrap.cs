/*
 * Wires the gameplay scene into the injection context during Awake. It creates the GameplayContext
 * and binds inspector-assigned scene objects as fixed values: the root, the coroutine runner and
 * each engine under its interface. It then starts the context, fills the command set, and injects
 * and initialises the root. The order matters because each later step reads bindings made by the
 * earlier ones.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {

    public class GameplayContextBootstrap : ChildContextBootstrap {

        public GameplayRoot gameplayRoot;
        public CoroutineRunner coroutineRunner;

        [Header("Engines")]
        public GameplayInputEngine gameplayInputEngine;
        public GameplayCameraEngine gameplayCameraEngine;
        public BlockInputEngine blockInputEngine;
        public BombRushButtonEngine bombRushButtonEngine;
        public BouncersEngine bouncersEngine;
        public BubblesEngine bubblesEngine;
        public BubblesOnScreenSensorEngine bubblesOnScreenSensorEngine;
        public CameraShakeEngine cameraShakeEngine;
        public CannonEngine cannonEngine;
        public CauldronsEngine cauldronsEngine;
        public CompanionEngine companionEngine;
        public FireballCannonEngine fireballCannonEngine;
        public FireballProjectileEngine fireballProjectileEngine;
        public FireObjectiveEngine fireObjectiveEngine;
        public GameplayStoryElementEngine gameplayStoryElementEngine;
        public GridNodeEngine gridNodeEngine;
        public HingesEngine hingesEngine;
        public LevelBackgroundEngine levelBackgroundEngine;
        public LevelBottomSensorEngine levelBottomSensorEngine;
        public LevelScrollEngine levelScrollEngine;
        public LiftingBalloonEngine liftingBalloonEngine;
        public MineCartObjectiveEngine mineCartObjectiveEngine;
        public MovingElementsSensorEngine movingElementsSensorEngine;
        public ObjectiveCollectibleEngine objectiveCollectibleEngine;
        public ObjectiveBalloonEngine objectiveBalloonEngine;
        public OverlayEffectsEngine overlayEffectsEngine;
        public PowerUpsEngine powerUpsEngine;
        public RopesEngine ropesEngine;
        public ScoreEffectsEngine scoreEffectsEngine;
        public ScrollingOverlayEffectsEngine ScrollingOverlayEffectsEngine;
        public ShardsEngine shardsEngine;
        public SpikesEngine spikesEngine;
        public TapTargetOverlayEngine tapTargetOverlayEngine;
        public UpdateEngine updateEngine;

        /// <summary>
        /// Kept from OnAwake so that BindEngines and Bind&lt;T&gt; can reach the binder; it must be
        /// set before either of them runs.
        /// </summary>
        private strange.extensions.injector.api.IInjectionBinder _injectionBinder;

        protected override void OnAwake() {
            var newContext = new GameplayContext(this);
            context = newContext;
            _injectionBinder = newContext.injectionBinder;
            // Bound as a value, as the engines below are, so injection hands out the scene object.
            _injectionBinder.Bind<GameplayRoot>().ToValue(gameplayRoot);
            _injectionBinder.Bind<CoroutineRunner>().ToValue(coroutineRunner);
            // Engines and the command holder are bound before Start is called, so everything the
            // context injects from Start onward can resolve them.
            BindEngines();
            // Created and bound as a value here, but its commands are created only by Init below.
            var gameplayNoAllocCommands = new GameplayNoAllocCommands();
            _injectionBinder.Bind<GameplayNoAllocCommands>().ToValue(gameplayNoAllocCommands);
            newContext.Start();
            // Init runs after Start, so each command it creates is injected from the started
            // context.
            gameplayNoAllocCommands.Init(_injectionBinder.injector);
            // The root is a scene object that the injector did not create, so its injected members
            // are filled by hand here. OnPostConstruct is then called explicitly, after the
            // injection it relies on.
            _injectionBinder.injector.Inject(gameplayRoot);
            gameplayRoot.OnPostConstruct();
        }

        /// <summary>
        /// Binds each engine field under its interface, so a consumer asks for, say,
        /// ICompanionEngine and receives the scene's CompanionEngine.
        /// </summary>
        private void BindEngines() {
            Bind<IGameplayInputEngine>(gameplayInputEngine);
            Bind<IGameplayCameraEngine>(gameplayCameraEngine);
            Bind<IBlockInputEngine>(blockInputEngine);
            Bind<IBombRushButtonEngine>(bombRushButtonEngine);
            Bind<IBouncersEngine>(bouncersEngine);
            Bind<IBubblesEngine>(bubblesEngine);
            Bind<IBubblesOnScreenSensorEngine>(bubblesOnScreenSensorEngine);
            Bind<ICameraShakeEngine>(cameraShakeEngine);
            Bind<ICannonEngine>(cannonEngine);
            Bind<ICauldronsEngine>(cauldronsEngine);
            Bind<ICompanionEngine>(companionEngine);
            Bind<IFireballCannonEngine>(fireballCannonEngine);
            Bind<IFireballProjectileEngine>(fireballProjectileEngine);
            Bind<IFireObjectiveEngine>(fireObjectiveEngine);
            Bind<IGameplayStoryElementEngine>(gameplayStoryElementEngine);
            Bind<IGridNodeEngine>(gridNodeEngine);
            Bind<IHingesEngine>(hingesEngine);
            Bind<ILevelBackgroundEngine>(levelBackgroundEngine);
            Bind<ILevelBottomSensorEngine>(levelBottomSensorEngine);
            Bind<ILevelScrollEngine>(levelScrollEngine);
            Bind<ILiftingBalloonEngine>(liftingBalloonEngine);
            Bind<IMineCartObjectiveEngine>(mineCartObjectiveEngine);
            Bind<IMovingElementsSensorEngine>(movingElementsSensorEngine);
            Bind<IObjectiveCollectibleEngine>(objectiveCollectibleEngine);
            Bind<IObjectiveBalloonEngine>(objectiveBalloonEngine);
            Bind<IOverlayEffectsEngine>(overlayEffectsEngine);
            Bind<IPowerUpsEngine>(powerUpsEngine);
            Bind<IRopesEngine>(ropesEngine);
            Bind<IScoreEffectsEngine>(scoreEffectsEngine);
            Bind<IScrollingOverlayEffectsEngine>(ScrollingOverlayEffectsEngine);
            Bind<IShardsEngine>(shardsEngine);
            Bind<ISpikesEngine>(spikesEngine);
            Bind<ITapTargetOverlayEngine>(tapTargetOverlayEngine);
            Bind<IUpdateEngine>(updateEngine);
        }

        /// <summary>
        /// T is given explicitly at each call, which makes the binding key the interface rather
        /// than the field's concrete type.
        /// </summary>
        private void Bind<T>(T view) {
            _injectionBinder.Bind<T>().ToValue(view);
        }

    }
}
