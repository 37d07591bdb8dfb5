/*
 * Runs the fireball boost as a pushed state that swaps the normal cannon for a fireball cannon.
 * Without stock, it first shows the boost shop under a temporary pause and continues only if the
 * player bought a boost and the inventory now holds one. In cannon mode, drag and tap input go to
 * the fireball cannon until a shot is fired. The engine's shoot request then launches the
 * projectile and deducts and tracks the boost. Projectile signals explode grid nodes and destroy
 * balloons, and the final explosion pops the state. HandleEnd always runs EndFireballCannonMode,
 * including when cannon mode was never started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class FireballBoostState : alsanor.spiritbubbles.gameplay.foundation.State
    {
        /// <summary>
        /// Radius of the circle around the explosion point whose grid nodes are exploded in one
        /// command.
        /// </summary>
        const float EXPLOSION_RADIUS = 3.5f;

        /// <summary>
        /// Once set, input and boost button presses are ignored, so after a shot the state ends
        /// only through the explosion-finished signal.
        /// </summary>
        bool _isFireballShot;

        [Inject] public CoroutineRunner _coroutineRunner { private get; set; }
        [Inject] public GameplayUISignals _gameplayUISignals { private get; set; }
        [Inject] public alsanor.spiritbubbles.foundation.CommandFactory _commandFactory { private get; set; }
        [Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
        [Inject] public alsanor.spiritbubbles.application.UserDataModel _userDataModel { private get; set; }
        [Inject] public GameStatisticsModel _gameStatisticsModel { private get; set; }
        [Inject] public ICannonEngine _cannonEngine { private get; set; }
        [Inject] public IFireballCannonEngine _fireballCannonEngine { private get; set; }
        [Inject] public IFireballProjectileEngine _fireballProjectileEngine { private get; set; }
        [Inject] public IGameplayInputEngine _gameplayInputEngine { private get; set; }
        [Inject] public IUpdateEngine _updateEngine { private get; set; }
        [Inject] public IGridNodeEngine _gridNodeEngine { private get; set; }
        [Inject] public ICameraShakeEngine _cameraShakeEngine { private get; set; }

        protected override void HandleStart(alsanor.spiritbubbles.gameplay.foundation.State previousState)
        {
            int amount = _userDataModel.GetInventory().GetBoostAmount(BoostType.Fireball);

            if (amount > 0)
            {
                StartFireballCannonMode();
            }
            else
            {
                _coroutineRunner.StartRoutine(ShowPurchaseDialog());
            }
        }

        protected override void HandleEnd(alsanor.spiritbubbles.gameplay.foundation.State nextState)
        {
            // Also runs after the purchase path popped without entering cannon mode. The normal
            // cannon is then shown and the fireball cannon hidden in that case too.
            EndFireballCannonMode();
        }

        IEnumerator ShowPurchaseDialog()
        {
            // Here the pause lasts only while the dialog is open, not during fireball aiming.
            _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);
            var dialogCommand =
                _commandFactory.Get
                    <
                        alsanor.spiritbubbles.application.ShowModalDialogCommand<GameplayBoostShopDialogRoot, GameplayBoostShopDialogRoot.UserAction>>();
            yield return dialogCommand.ExecuteAsync(root =>
            {
                root.Setup(BoostType.Fireball);
            });
            _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.GameLogic);

            var hasBought = dialogCommand.UserAction == GameplayBoostShopDialogRoot.UserAction.Buy;
            // Stock is re-read after the dialog closes. A Buy action alone is not enough, and the
            // mode starts only if stock is now above zero.
            var boostAmount = _userDataModel.GetInventory().GetBoostAmount(BoostType.Fireball);
            var boostAvailable = boostAmount > 0;

            if (hasBought && boostAvailable)
            {
                StartFireballCannonMode();
            }
            else
            {
                PopState();
            }
        }

        void StartFireballCannonMode()
        {
            ActivateFireballCannon();

            // Listeners are added here rather than in HandleStart, so they exist only once cannon
            // mode is actually entered.
            _gameplayUISignals.fromUI.boostButtonPressed.AddListener(HandleBoostButton);

            _fireballCannonEngine.RequestShootFireball.AddListener(HandleShootFireball);
            _fireballProjectileEngine.FireballIsExploding.AddListener(HandleFireballIsExploding);
            _fireballProjectileEngine.FireballHasExploded.AddListener(HandleFireballHasExploded);
            _fireballProjectileEngine.FireballTouchedGridNode.AddListener(HandleFireballTouchedGridNode);
            _fireballProjectileEngine.FireballTouchedLiftingBalloon.AddListener(HandleFireballTouchedLiftingBalloon);

            _gameplayUISignals.toUI.setBoostButtonActiveMode.Dispatch(BoostType.Fireball, true);
        }

        void EndFireballCannonMode()
        {
            ResetCannon();

            _gameplayUISignals.fromUI.boostButtonPressed.RemoveListener(HandleBoostButton);

            _fireballCannonEngine.RequestShootFireball.RemoveListener(HandleShootFireball);
            _fireballProjectileEngine.FireballIsExploding.RemoveListener(HandleFireballIsExploding);
            _fireballProjectileEngine.FireballHasExploded.RemoveListener(HandleFireballHasExploded);
            _fireballProjectileEngine.FireballTouchedGridNode.RemoveListener(HandleFireballTouchedGridNode);
            _fireballProjectileEngine.FireballTouchedLiftingBalloon.RemoveListener(HandleFireballTouchedLiftingBalloon);

            _gameplayUISignals.toUI.setBoostButtonActiveMode.Dispatch(BoostType.Fireball, false);
        }

        void HandleBoostButton(BoostType boostType)
        {
            // Before a shot, any boost button press cancels the boost without spending it. After a
            // shot, the press is ignored.
            if (!_isFireballShot)
            {
                PopState();
            }
        }

        void ActivateFireballCannon()
        {
            _cannonEngine.Hide();
            _fireballCannonEngine.Show();

            _gameplayInputEngine.DragSignal.AddListener(HandleDrag);
            _gameplayInputEngine.TapSignal.AddListener(HandleTap);

            // Per-frame updates keep reaching the fireball cannon even after the shot, since
            // HandleUpdate has no shot check.
            _updateEngine.UpdateSignal.AddListener(HandleUpdate);
        }

        void ResetCannon()
        {
            _cannonEngine.Show();
            _fireballCannonEngine.Hide();

            _gameplayInputEngine.DragSignal.RemoveListener(HandleDrag);
            _gameplayInputEngine.TapSignal.RemoveListener(HandleTap);

            _updateEngine.UpdateSignal.RemoveListener(HandleUpdate);
        }

        void HandleDrag(Vector2 position, GameplayInputEngine.DragInputState state)
        {
            if (!_isFireballShot)
            {
                _fireballCannonEngine.HandleDragInput(position, state);
            }
        }

        void HandleTap(Vector2 position)
        {
            if (!_isFireballShot)
            {
                _fireballCannonEngine.HandleTapInput(position);
            }
        }

        void HandleUpdate(float dt)
        {
            _fireballCannonEngine.HandleUpdate(dt);
        }

        void HandleShootFireball(FireballCannonEngine.ShootFireballVO shootFireballVO)
        {
            // Marking the shot after launching blocks any further aiming input. The statistics
            // counter, inventory deduction and tracking happen only here, so a cancelled boost
            // costs nothing.
            _fireballCannonEngine.Shoot();
            _cameraShakeEngine.ShakeWithGridNodesExploded(7);

            _fireballProjectileEngine.LaunchFireball(shootFireballVO.startPosition, shootFireballVO.angle);
            _isFireballShot = true;

            _gameStatisticsModel.statistics.boostStatistics.fireballBoostsUsed++;
            _commandFactory.Get<alsanor.spiritbubbles.application.DeductBoostCommand>().Setup(BoostType.Fireball).Execute();
            _commandFactory.Get<TrackUseBoostCommand>().Execute(BoostType.Fireball);
        }

        void HandleFireballIsExploding(Vector2 position)
        {
            // Collects every grid node within EXPLOSION_RADIUS of the explosion point and explodes
            // them together with the Boost reason.
            List<GridNodeData> gridNodes = _gridNodeEngine.FindGridNodesInArea(new CircularAreaVO
            {
                center = position,
                radius = EXPLOSION_RADIUS
            });
            _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                new ExplodeGridNodesEffectData(
                    gridNodes, GridNodesExplosionReason.Boost
                )
            );
        }

        void HandleFireballHasExploded()
        {
            // Popping here triggers HandleEnd, which restores the normal cannon.
            PopState();
        }

        void HandleFireballTouchedGridNode(GridNodeData gridNodeData)
        {
            // Nodes the fireball passes through are exploded one at a time as they are touched,
            // separately from the area explosion at the end.
            _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                new ExplodeGridNodesEffectData(
                    new List<GridNodeData> {gridNodeData},
                    GridNodesExplosionReason.Boost
                )
            );
        }

        void HandleFireballTouchedLiftingBalloon(LiftingBalloonData liftingBalloon)
        {
            _gameplayNoAllocCommands.DestroyLiftingBalloonCommand.Execute(liftingBalloon);
        }
    }
}
