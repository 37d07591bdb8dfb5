/*
 * Sets up the gameplay scope of the injection framework. It supplies one new instance of each
 * gameplay controller and binds the gameplay models, the signal holders and a grid-node set pool
 * as singletons, so every object injected from this context shares them. GameplayContextBootstrap
 * binds the scene engines separately.
 */
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay {

    public class GameplayContext : BaseControllerContext {

        public GameplayContext(ContextView contextView) : base(contextView) {
        }

        /// <summary>
        /// Builds a fresh list on each call, with one instance of each of the nineteen controllers,
        /// and returns it for the base context to use.
        /// </summary>
        protected override System.Collections.Generic.List<BaseController> CreateControllers() {
            var controllers = new System.Collections.Generic.List<BaseController>();
            controllers.Add(new BouncerController());
            controllers.Add(new BubblesController());
            controllers.Add(new CannonController());
            controllers.Add(new CauldronController());
            controllers.Add(new CollisionController());
            controllers.Add(new CompanionController());
            controllers.Add(new FireObjectiveController());
            controllers.Add(new MineCartObjectiveController());
            controllers.Add(new GameplayUIController());
            controllers.Add(new GameplayStartupController());
            controllers.Add(new LevelBottomSensorController());
            controllers.Add(new LevelScrollController());
            controllers.Add(new ObjectiveController());
            controllers.Add(new ObjectiveBalloonController());
            controllers.Add(new PowerUpsController());
            controllers.Add(new PhysicsCullingController());
            controllers.Add(new ShardsController());
            controllers.Add(new SpikesController());
            controllers.Add(new GatheredResourcesController());
            return controllers;
        }

        /// <summary>
        /// Runs the base bindings first and then adds these. ToSingleton shares one instance per
        /// binder, so, for example, the CompanionModel a companion command reads is the same object
        /// that other injected code updates.
        /// </summary>
        override protected void mapBindings() {
            base.mapBindings();
            injectionBinder.Bind<GameplaySignals>().ToSingleton();
            injectionBinder.Bind<GameplayUISignals>().ToSingleton();
            injectionBinder.Bind<BubbleColorModel>().ToSingleton();
            injectionBinder.Bind<CannonModel>().ToSingleton();
            injectionBinder.Bind<CompanionModel>().ToSingleton();
            injectionBinder.Bind<FireObjectiveModel>().ToSingleton();
            injectionBinder.Bind<GameplayStateModel>().ToSingleton();
            injectionBinder.Bind<GameStatisticsModel>().ToSingleton();
            injectionBinder.Bind<GatheredResourcesModel>().ToSingleton();
            injectionBinder.Bind<LevelModel>().ToSingleton();
            injectionBinder.Bind<LevelScrollModel>().ToSingleton();
            injectionBinder.Bind<LogicModel>().ToSingleton();
            injectionBinder.Bind<MineCartObjectiveModel>().ToSingleton();
            injectionBinder.Bind<ModalDialogModel>().ToSingleton();
            injectionBinder.Bind<ObjectiveBalloonModel>().ToSingleton();
            injectionBinder.Bind<ObjectivesModel>().ToSingleton();
            injectionBinder.Bind<PauseModel>().ToSingleton();
            injectionBinder.Bind<PhysicsCullingModel>().ToSingleton();
            injectionBinder.Bind<ScoreModel>().ToSingleton();
            injectionBinder.Bind<ShardsModel>().ToSingleton();
            // StateModel is named with its full namespace, so the gameplay.foundation type is the
            // one bound.
            injectionBinder.Bind<alsanor.spiritbubbles.gameplay.foundation.StateModel>().ToSingleton();
            // One pool instance is shared by everything injected from this context.
            injectionBinder.Bind<GridNodeHashSetPool>().ToSingleton();
        }

    }
}
