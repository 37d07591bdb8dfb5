/*
 * Connects power-up events to gameplay commands. Explosions and lifting-balloon hits raised by the
 * engine become commands. Each update frame counts down every active power-up's timer and expires
 * those that reached zero in one batch. Explosion and expiry commands are wrapped in the begin and
 * end gameplay state change commands. Listeners are added after construction and removed on
 * deconstruction.
 */
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.foundation;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay {
    public class PowerUpsController : BaseCommandController {
        /// <summary>
        /// A reused list, cleared every frame, so the update loop does not allocate.
        /// </summary>
        readonly List<PowerUpData> _expiredPowerUps = new List<PowerUpData>();

        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }

        [Inject]
        public IPowerUpsEngine _powerUpsEngine { private get; set; }

        [Inject]
        public IUpdateEngine _updateEngine { private get; set; }

        [Inject]
        public GameplayStateModel _gameplayStateModel { private get; set; }

        protected override void OnPostConstruct() {
            _powerUpsEngine.PowerUpExplodesSignal.AddListener(HandlePowerUpExplodes);
            _powerUpsEngine.PowerUpEnteredLiftingBalloonSignal.AddListener(HandlePowerUpEnteredLiftingBalloon);
            _updateEngine.UpdateSignal.AddListener(HandleUpdate);
        }

        protected override void OnDeconstruct() {
            _powerUpsEngine.PowerUpExplodesSignal.RemoveListener(HandlePowerUpExplodes);
            _powerUpsEngine.PowerUpEnteredLiftingBalloonSignal.RemoveListener(HandlePowerUpEnteredLiftingBalloon);
            _updateEngine.UpdateSignal.RemoveListener(HandleUpdate);
        }

        void HandlePowerUpExplodes(PowerUpData powerUp, CircularAreaVO explosionArea) {
            _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
            this.GetCommand<ExplodePowerUpCommand>().Execute(powerUp, explosionArea);
            _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
        }

        void HandlePowerUpEnteredLiftingBalloon(LiftingBalloonData liftingBalloon) {
            _gameplayNoAllocCommands.DestroyLiftingBalloonCommand.Execute(liftingBalloon);
        }

        void HandleUpdate(float dt) {
            _expiredPowerUps.Clear();

            for(var i = 0; i < _gameplayStateModel.activePowerUps.Count; ++i) {
                var powerUp = _gameplayStateModel.activePowerUps[i];
                powerUp.expirationTimer -= dt;

                // Timers can go below zero, and anything at or under zero is collected. For
                // example, a timer at 0.01 with dt 0.016 becomes -0.006 and expires this frame.
                if(powerUp.expirationTimer <= 0f) {
                    _expiredPowerUps.Add(powerUp);
                }
            }

            // Expiry runs after the loop, so the active list is not being iterated while the
            // command runs. The state-change bracket opens only when something expired.
            if(_expiredPowerUps.Count > 0) {
                _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
                this.GetCommand<ExpirePowerUpsCommand>().Execute(_expiredPowerUps);
                _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
            }
        }
    }
}
