/*
 * Runs the bomb rush boost as a gameplay state. On start it checks the bomb rush count in the
 * player's inventory. With stock it enters the mode at once; with none it first pauses for a shop
 * dialog and pops the state unless a usable boost was bought. In the mode the cannon is hidden and
 * a coroutine checks two flags each frame until the bomb rush button's activation signal or any
 * boost button press sets one. Activation spawns bombs on a separate coroutine while the button
 * animation plays, and the boost is deducted only if at least one bomb really spawned.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class BombRushBoostState : State
    {
        /// <summary>
        /// Number of spawn attempts per activation, spaced 0.2 seconds apart after a 0.5 second
        /// delay, so a full run lasts about 0.5 + 5 × 0.2 = 1.5 seconds.
        /// </summary>
        private const int SPAWN_AMOUNT = 5;

        [Inject] public CoroutineRunner            _coroutineRunner      { private get; set; }
        [Inject] public GameplayUISignals          _gameplayUISignals    { private get; set; }
        [Inject] public GameplayNoAllocCommands    _gameplayNoAllocCommands    { private get; set; }
        [Inject] public CommandFactory             _commandFactory       { private get; set; }
        [Inject] public UserDataModel              _userDataModel        { private get; set; }
        [Inject] public GameStatisticsModel     _gameStatisticsModel  { private get; set; }
        [Inject] public ICannonEngine              _cannonEngine         { private get; set; }
        [Inject] public IBombRushButtonEngine      _bombRushButtonEngine { private get; set; }

        /// <summary>
        /// Set by any boost button press while the mode is active; it ends the wait loop without
        /// spawning anything.
        /// </summary>
        private bool _isExitRequested;
        /// <summary>
        /// Set by the bomb rush button's activation signal. If both flags are set when the loop
        /// checks, activation still wins, because BombRushRoutine tests this flag afterwards.
        /// </summary>
        private bool _isActivationRequested;

        protected override void HandleStart(State previousState)
        {
            int amount = _userDataModel.GetInventory().GetBoostAmount(BoostType.BombRush);

            if (amount > 0)
            {
                StartBombRushMode();
            }
            else
            {
                // With no stock, the state stays active while the shop dialog runs; the dialog's
                // outcome decides whether the mode starts or the state pops.
                _coroutineRunner.StartRoutine(ShowPurchaseDialog());
            }
        }

        [UsedImplicitly]
        IEnumerator ShowPurchaseDialog()
        {
            _gameplayNoAllocCommands.AddPauseStateCommand.Execute(PauseReason.GameLogic);
            var dialogCommand = _commandFactory.Get<ShowModalDialogCommand<GameplayBoostShopDialogRoot, GameplayBoostShopDialogRoot.UserAction>>();
            yield return dialogCommand.ExecuteAsync(root => { root.Setup(BoostType.BombRush); });
            // The pause is lifted before the inventory is read, so gameplay resumes whichever way
            // the dialog closed.
            _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(PauseReason.GameLogic);

            // The inventory is read again because a purchase changes it. Both a Buy action and a
            // positive amount are required, so a Buy that leaves the amount at zero still pops the
            // state.
            int amount = _userDataModel.GetInventory().GetBoostAmount(BoostType.BombRush);
            if (dialogCommand.UserAction == GameplayBoostShopDialogRoot.UserAction.Buy && amount > 0)
            {
                StartBombRushMode();
            }
            else  // cancelled
            {
                PopState();
            }
        }

        private void StartBombRushMode()
        {
            // Paired with the RemoveListener in EndBombRushMode, which HandleEnd calls together
            // with showing the cannon again.
            _gameplayUISignals.fromUI.boostButtonPressed.AddListener(HandleBoostButton);
            _cannonEngine.Hide();

            _coroutineRunner.StartRoutine(BombRushRoutine());
        }

        [UsedImplicitly]
        IEnumerator BombRushRoutine()
        {
            _bombRushButtonEngine.Show();
            _bombRushButtonEngine.RequestActivationSignal.AddListener(HandleRequestActivation);
            // Checked once per frame. Only the two button handlers end this loop, so the state
            // stays until one of them fires.
            while (!_isExitRequested && !_isActivationRequested)
            {
                yield return null;
            }

            _bombRushButtonEngine.RequestActivationSignal.RemoveListener(HandleRequestActivation);

            // Stays null when the mode was exited without activation; yielding null below then
            // waits a single frame.
            Coroutine bombSpawnRoutine = null;

            if (_isActivationRequested)
            {
                // Spawning runs alongside the activation animation rather than after it. The
                // routine then also waits on the spawn coroutine, so the button hides only after
                // both have finished.
                bombSpawnRoutine = _coroutineRunner.StartRoutine(BombSpawnRoutine());
                yield return _bombRushButtonEngine.PlayActivationAnimation();
            }

            yield return bombSpawnRoutine;

            _bombRushButtonEngine.Hide();

            PopState();
        }

        [UsedImplicitly]
        private IEnumerator BombSpawnRoutine()
        {
            // Delay before the first bomb.
            yield return new WaitForSeconds(0.5f);
            
            int bombsSpawnedCount = 0;
            
            for (int i = 0; i < SPAWN_AMOUNT; i++)
            {
                var spawnCommand = _commandFactory.Get<SpawnBombCommand>();
                // HasSpawned is read after each attempt. A failed attempt still costs its 0.2
                // second wait and counts toward SPAWN_AMOUNT.
                spawnCommand.Execute(false);
                
                if (spawnCommand.HasSpawned)
                {
                    bombsSpawnedCount++;
                }
                
                yield return new WaitForSeconds(0.2f);
            }

            // Example: if 2 of the 5 attempts spawn, one boost is deducted and one use is
            // recorded; if none spawn, the inventory and statistics stay unchanged.
            if (bombsSpawnedCount > 0)
            {
                _gameStatisticsModel.statistics.boostStatistics.bombRushBoostsUsed++;
                _commandFactory.Get<DeductBoostCommand>().Setup(BoostType.BombRush).Execute();
                _commandFactory.Get<TrackUseBoostCommand>().Execute(BoostType.BombRush);
            }
        }

        private void HandleRequestActivation()
        {
            _isActivationRequested = true;
        }

        private void EndBombRushMode()
        { 
            _gameplayUISignals.fromUI.boostButtonPressed.RemoveListener(HandleBoostButton);
            _cannonEngine.Show();
        }

        private void HandleBoostButton(BoostType boostType)
        {
            // The boost type is ignored, so pressing any boost button while the mode is active
            // leaves it.
            _isExitRequested = true;
        }

        protected override void HandleEnd(State nextState)
        {
            EndBombRushMode();
        }
    }
}
