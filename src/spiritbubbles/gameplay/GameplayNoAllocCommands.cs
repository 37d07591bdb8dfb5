/*
 * Holds one ready-made, injected instance of each listed gameplay command, which callers reuse
 * through the properties instead of creating a command per use. Init fills every public instance
 * property by reflection once the context has started; until then the properties are null.
 */
using System;
using System.Reflection;
using strange.extensions.injector.api;

namespace alsanor.spiritbubbles.gameplay {
    /// <summary>
    /// An abstract base with an empty protected constructor. Init does not depend on it, because it
    /// creates whatever type each property declares.
    /// </summary>
    public abstract class BaseNoAllocCommand {

        protected BaseNoAllocCommand() {
        }
    }

    public class GameplayNoAllocCommands {

        #region Commands

        public BeginGameplayStateChangeCommand BeginGameplayStateChangeCommand { get; private set; }
        public EndGameplayStateChangeCommand EndGameplayStateChangeCommand { get; private set; }
        public ExplodeGridNodesCommand ExplodeGridNodesCommand { get; private set; }
        public PlayDelayedExplosionAndSpawnShardsCommand PlayDelayedExplosionAndSpawnShardsCommand { get; private set; }
        public RemoveGridNodesCommand RemoveGridNodesCommand { get; private set; }
        public DropGridNodesCommand DropGridNodesCommand { get; private set; }
        public CollectObjectiveCollectiblesCommand CollectObjectiveCollectiblesCommand { get; private set; }
        public UpdateScoreCommand UpdateScoreCommand { get; private set; }
        public DestroyConnectedLiftingBalloonsCommand DestroyConnectedLiftingBalloonsCommand { get; private set; }
        public DropUnhingedGridNodesCommand DropUnhingedGridNodesCommand { get; private set; }
        public SpawnShardsCommand SpawnShardsCommand { get; private set; }
        public AddPauseStateCommand AddPauseStateCommand { get; private set; }
        public RemovePauseStateCommand RemovePauseStateCommand { get; private set; }
        public ActivatePowerUpsCommand ActivatePowerUpsCommand { get; private set; }
        public IncrementScoreComboCommand IncrementScoreComboCommand { get; private set; }
        public AttachBubbleToGridIfFallingCommand AttachBubbleToGridIfFallingCommand { get; private set; }
        public ReduceShotBubbleCollisionsCounterCommand ReduceShotBubbleCollisionsCounterCommand { get; private set; }
        public ReduceShotBubbleHealthCommand ReduceShotBubbleHealthCommand { get; private set; }
        public ResolveJumpingBombOnCollisionCommand ResolveJumpingBombOnCollisionCommand { get; private set; }
        public SnapAfterPreCollisionCommand SnapAfterPreCollisionCommand { get; private set; }
        public ResolveGridExplosionCommand ResolveGridExplosionCommand { get; private set; }
        public ShootBubbleCommand ShootBubbleCommand { get; private set; }
        public UpdateScoreOnShotCommand UpdateScoreOnShotCommand { get; private set; }
        public LoadCannonCommand LoadCannonCommand { get; private set; }
        public DestroyLiftingBalloonCommand DestroyLiftingBalloonCommand { get; private set; }
        public DestroyHingesCommand DestroyHingesCommand { get; private set; }
        public CreateConnectionsCommand CreateConnectionsCommand { get; private set; }
        /// <summary>
        /// PlaySoundCommand comes from the application namespace, but Init treats it like the
        /// others.
        /// </summary>
        public alsanor.spiritbubbles.application.PlaySoundCommand PlaySoundCommand { get; private set; }
        public PlayGridNodesExplosionSound PlayGridNodesExplosionSound { get; private set; }
        public UpdateGatheredResourcesCommand UpdateGatheredResourcesCommand { get; private set; }
        public CalculateGatheredResourcesCommand CalculateGatheredResourcesCommand { get; private set; }

        #endregion

        #region Init

        /// <summary>
        /// Call once with the context's injector; a second call replaces every property with new
        /// instances.
        /// </summary>
        public void Init(IInjector injector) {
            // Instantiates and injects an object for every public instance property
            PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            // GetProperties returns properties in no guaranteed order, so commands must not depend
            // on being created in a particular order. A public instance property of any type added
            // here gets filled the same way.
            foreach (var property in properties) {
                // Each property type needs a parameterless constructor; otherwise Activator throws
                // and Init stops partway, leaving the remaining properties null.
                object customCommand = Activator.CreateInstance(property.PropertyType);
                // Injected before it is stored, so a command read from a property already has its
                // dependencies.
                injector.Inject(customCommand);
                // GetSetMethod(true) also returns non-public setters; without true it would return
                // null for these private setters, and Invoke would then throw.
                property.GetSetMethod(true).Invoke(this, new object[] { customCommand });
            }
        }

        #endregion

    }

}
