/*
 * Runs the remove-hinge boost as a pushed state in which the player taps one of the hinges
 * currently on screen. On start it pauses game logic and checks the inventory. With boosts in
 * stock it goes straight to the selection coroutine; otherwise it first shows the boost shop
 * dialog. The selection coroutine shows a tap target per hinge and polls each frame for a tap
 * stored by the input listener. It hands that tap to a command that reports whether a hinge was
 * removed. The loop ends on a removal or when the boost button sets the cancel flag; then the
 * targets are hidden and the state pops, and HandleEnd lifts the pause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RemoveHingeBoostState : alsanor.spiritbubbles.gameplay.foundation.State
{
    /// <summary>
    /// Hinges supplied by the pushing state. They are used both to build one tap target each and as
    /// the candidate set handed to the removal command.
    /// </summary>
    readonly List<alsanor.spiritbubbles.gameplay.HingeData> _hingesOnScreen;

    /// <summary>
    /// Set by any boost button press and read once per frame by the selection loop, so a cancel
    /// takes effect on the loop's next pass.
    /// </summary>
    bool _isCancelledByUser;
    /// <summary>
    /// Written by the tap listener and consumed by the selection loop. If several taps arrive
    /// within one frame, only the last position is kept.
    /// </summary>
    bool _hasTapped;
    Vector2 _tapPosition;
    /// <summary>
    /// Hinge reported by the last removal command. When targets are hidden, it marks which target
    /// belonged to the removed hinge.
    /// </summary>
    alsanor.spiritbubbles.gameplay.HingeData _removedHinge;

    [Inject] public alsanor.spiritbubbles.gameplay.GameplayUISignals _gameplayUISignals { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.IGameplayInputEngine _gameplayInputEngine { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.IHingesEngine _hingesEngine { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.ITapTargetOverlayEngine _tapTargetOverlayEngine { private get; set; }
    [Inject] public alsanor.spiritbubbles.foundation.CommandFactory _commandFactory { private get; set; }
    [Inject]
    public alsanor.spiritbubbles.gameplay.GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
    [Inject] public alsanor.spiritbubbles.application.UserDataModel _userDataModel { private get; set; }
    [Inject] public alsanor.spiritbubbles.CoroutineRunner _coroutineRunner { private get; set; }

    public RemoveHingeBoostState(List<alsanor.spiritbubbles.gameplay.HingeData> hingesOnScreen)
    {
        _hingesOnScreen = hingesOnScreen;
    }

    protected override void HandleStart(alsanor.spiritbubbles.gameplay.foundation.State previousState)
    {
        // The pause added here covers both the shop dialog and the whole tap selection, and is
        // only lifted in HandleEnd.
        _gameplayUISignals.fromUI.boostButtonPressed.AddListener(HandleBoostButton);
        _gameplayNoAllocCommands.AddPauseStateCommand.Execute(alsanor.spiritbubbles.gameplay.PauseReason.GameLogic);

        var amount = _userDataModel.GetInventory().GetBoostAmount(alsanor.spiritbubbles.gameplay.BoostType.RemoveHinge);

        // A zero or negative stock sends the player to the shop instead of selection.
        if (amount > 0)
        {
            _coroutineRunner.StartRoutine(StartRemoval());
        }
        else
        {
            _coroutineRunner.StartRoutine(ShowPurchaseDialog());
        }
    }

    void HandleBoostButton(alsanor.spiritbubbles.gameplay.BoostType boostType)
    {
        // The boost type is ignored, so any boost button cancels. A press while the shop dialog is
        // open also sets the flag, and the selection loop would then exit before checking any tap.
        _isCancelledByUser = true;
    }

    /// <summary>
    /// Waits for the modal shop dialog to close. A Buy action then runs selection; any other action
    /// pops the state immediately.
    /// </summary>
    IEnumerator ShowPurchaseDialog()
    {
        var dialogCommand =
            _commandFactory.Get
                <
                    alsanor.spiritbubbles.application.ShowModalDialogCommand
                    <
                        alsanor.spiritbubbles.gameplay.GameplayBoostShopDialogRoot,
                        alsanor.spiritbubbles.gameplay.GameplayBoostShopDialogRoot.UserAction>>();
        yield return dialogCommand.ExecuteAsync(root =>
        {
            root.Setup(alsanor.spiritbubbles.gameplay.BoostType.RemoveHinge);
        });

        var hasBought =
            dialogCommand.UserAction == alsanor.spiritbubbles.gameplay.GameplayBoostShopDialogRoot.UserAction.Buy;

        if (hasBought)
        {
            // Yielding the started routine makes this coroutine wait until selection has finished
            // and popped the state.
            yield return _coroutineRunner.StartRoutine(StartRemoval());
        }
        else
        {
            PopState();
        }
    }

    IEnumerator StartRemoval()
    {
        // The created target objects are kept so that the same instances can be passed back to
        // HideTapTarget once selection ends.
        var tapTargets = new List<alsanor.spiritbubbles.gameplay.TapTargetData>(_hingesOnScreen.Count);
        foreach (var hinge in _hingesOnScreen)
        {
            var tapTargetData = new alsanor.spiritbubbles.gameplay.TapTargetData();
            tapTargetData.position = _hingesEngine.GetHingePosition(hinge);
            tapTargetData.hingeData = hinge;

            _tapTargetOverlayEngine.ShowTapTarget(tapTargetData);
            tapTargets.Add(tapTargetData);
        }
        _gameplayUISignals.toUI.setBoostButtonActiveMode.Dispatch(alsanor.spiritbubbles.gameplay.BoostType.RemoveHinge, true);

        bool didRemoveHinge = false;

        // The tap listener is only attached for the duration of the loop and removed right after
        // it, not in HandleEnd.
        _gameplayInputEngine.TapSignal.AddListener(HandleGameplayInputTap);

        while (!didRemoveHinge && !_isCancelledByUser)
        {
            // Yielding first means a tap is never processed in the same frame the targets appear.
            yield return null;

            if (_hasTapped)
            {
                // The command decides whether the tap position hits one of the listed hinges. On a
                // miss, didRemoveHinge stays false and the loop keeps waiting.
                var result =
                    _commandFactory.Get<alsanor.spiritbubbles.gameplay.RemoveHingeBoostAtPositionCommand>()
                        .Execute(_tapPosition, _hingesOnScreen);
                didRemoveHinge = result.didRemoveHinge;
                _removedHinge = result.hingeData;

                // Clearing the flag prevents the same tap from being evaluated again on the next
                // frame.
                _hasTapped = false;
            }
        }

        _gameplayInputEngine.TapSignal.RemoveListener(HandleGameplayInputTap);
        _gameplayUISignals.toUI.setBoostButtonActiveMode.Dispatch(alsanor.spiritbubbles.gameplay.BoostType.RemoveHinge, false);
        foreach (var tapTargetData in tapTargets)
        {
            // The second argument is true only for the target whose hinge the command reported as
            // removed.
            _tapTargetOverlayEngine.HideTapTarget(tapTargetData, _removedHinge == tapTargetData.hingeData);
        }

        PopState();
    }

    void HandleGameplayInputTap(Vector2 position)
    {
        _hasTapped = true;
        _tapPosition = position;
    }

    /// <summary>
    /// Undoes what HandleStart set up: the boost button listener and the GameLogic pause reason.
    /// </summary>
    protected override void HandleEnd(alsanor.spiritbubbles.gameplay.foundation.State nextState)
    {
        _gameplayUISignals.fromUI.boostButtonPressed.RemoveListener(HandleBoostButton);
        _gameplayNoAllocCommands.RemovePauseStateCommand.Execute(alsanor.spiritbubbles.gameplay.PauseReason.GameLogic);
    }
}
