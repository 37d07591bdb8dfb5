/*
 * Drives normal aiming and shooting between boosts and the end of the level. It reacts to boost
 * button presses by pushing the matching boost state. After every gameplay state change, and once
 * on start, it updates the cannon lock and checks whether the level is over. When the objectives
 * are complete or shots run out, it switches to EndState. Debug shortcuts for skipping a bubble
 * and beating the level are wired only when the SPIRIT_BUBBLES_CI symbol is defined, because calls
 * to the Conditional methods are compiled away otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShootingState : alsanor.spiritbubbles.gameplay.foundation.State
{
    [Inject] public alsanor.spiritbubbles.gameplay.GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.GameplayUISignals _gameplayUISignals { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.GameplaySignals _gameplaySignals { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.GameplayStateModel _gameplayStateModel { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.ObjectivesModel _objectivesModel { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.CannonModel _cannonModel { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.LevelModel _levelModel { private get; set; }
    [Inject] public alsanor.spiritbubbles.foundation.CommandFactory _commandFactory { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.ICannonEngine _cannonEngine { private get; set; }
    [Inject] public alsanor.spiritbubbles.gameplay.IGridNodeEngine _gridNodeEngine { private get; set; }

    protected override void HandleStart(alsanor.spiritbubbles.gameplay.foundation.State previousState)
    {
        _gameplayUISignals.fromUI.boostButtonPressed.AddListener(HandleBoostButton);
        _gameplaySignals.gameplayStateChangedSignal.AddListener(HandleGameplayStateChanged);
        CI_AddDebugButtonListener();

        _gameplayUISignals.toUI.setPauseButtonEnabled.Dispatch(true);

        // Evaluating lock and end condition on entry covers returning from a boost state whose
        // effects already changed the model, not only fresh changes signalled later.
        _cannonEngine.UpdateLock(IsCannonLockRequired());
        CheckEndCondition();
    }

    protected override void HandleEnd(alsanor.spiritbubbles.gameplay.foundation.State nextState)
    {
        // The cannon is locked unconditionally while any other state is active, such as a pushed
        // boost state.
        _cannonEngine.UpdateLock(true);

        _gameplayUISignals.fromUI.boostButtonPressed.RemoveListener(HandleBoostButton);
        _gameplaySignals.gameplayStateChangedSignal.RemoveListener(HandleGameplayStateChanged);
        CI_RemoveDebugButtonListener();
    }

    void HandleBoostButton(alsanor.spiritbubbles.gameplay.BoostType boostType)
    {
        if (boostType == alsanor.spiritbubbles.gameplay.BoostType.RemoveHinge)
        {
            // Only bubbles fully on screen that carry a hinge qualify. For example, five on-screen
            // bubbles of which two have hinges yield a list of those two hinges.
            var bubbles =
                _gameplayStateModel.completelyOnScreenBubbles.FindAll(bubbleData => bubbleData.hinge != null);
            // With no qualifying bubble the press is ignored and no boost state is pushed.
            if (bubbles.Count > 0)
            {
                PushState(new RemoveHingeBoostState(bubbles.ConvertAll(bubbleData => bubbleData.hinge)));
            }
        }
        else if (boostType == alsanor.spiritbubbles.gameplay.BoostType.Fireball)
        {
            PushState(new alsanor.spiritbubbles.gameplay.FireballBoostState());
        }
        else if (boostType == alsanor.spiritbubbles.gameplay.BoostType.BombRush)
        {
            PushState(new alsanor.spiritbubbles.gameplay.BombRushBoostState());
        }
        else
        {
            // Any boost type not handled above is only logged, and the state stays as it is.
            alsanor.spiritbubbles.SBDebug.LogError("Invalid boost type", boostType.ToString());
        }
    }

    void HandleGameplayStateChanged()
    {
        _cannonEngine.UpdateLock(IsCannonLockRequired());
        CheckEndCondition();
    }

    void CheckEndCondition()
    {
        if (IsEndStateRequired())
        {
            // Uses ChangeState rather than the PushState used for boosts.
            ChangeState(new alsanor.spiritbubbles.gameplay.EndState());
        }
    }

    bool IsCannonLockRequired()
    {
        // The cannon stays locked while a shot bubble is still active.
        return _gameplayStateModel.activeShotBubble != null;
    }

    bool IsEndStateRequired()
    {
        // Either condition alone ends the level, so running out of shots with objectives unmet
        // also leads to EndState.
        return _objectivesModel.IsComplete || _cannonModel.IsOutOfShots;
    }

    /// <summary>
    /// With the Conditional attribute, calls to this method are dropped entirely from builds that
    /// lack SPIRIT_BUBBLES_CI.
    /// </summary>
    [System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
    void CI_AddDebugButtonListener()
    {
        _gameplayUISignals.fromUI.skipButtonDown.AddListener(HandleSkipButtonDown);
        _gameplayUISignals.fromUI.beatLevel.AddListener(HandleBeatLevel);
    }

    [System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
    void CI_RemoveDebugButtonListener()
    {
        _gameplayUISignals.fromUI.skipButtonDown.RemoveListener(HandleSkipButtonDown);
        _gameplayUISignals.fromUI.beatLevel.RemoveListener(HandleBeatLevel);
    }

    /// <summary>
    /// These plain wrappers are the listener targets because C# does not allow a delegate to be
    /// created from a Conditional method. The Conditional work is done inside.
    /// </summary>
    void HandleSkipButtonDown()
    {
        CI_HandleSkipButtonDown();
    }

    void HandleBeatLevel()
    {
        CI_HandleBeatLevel();
    }

    [System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
    void CI_HandleSkipButtonDown()
    {
        // Picks the grid node with the smallest y that holds a bubble that is not dropped. For
        // example, with y values 2.0, -1.5 and 0.4, the node at -1.5 is chosen. The strict
        // comparison keeps the earlier node in list order on ties.
        alsanor.spiritbubbles.gameplay.GridNodeData lowestGridNodeData = null;
        float lowestPosition = float.MaxValue;

        foreach (var gridNodeData in _levelModel.gridNodeList)
        {
            if (gridNodeData.BubbleData != null && !gridNodeData.isDropped)
            {
                float yPosition = _gridNodeEngine.GetGridNodePosition(gridNodeData).y;

                if (lowestPosition > yPosition)
                {
                    lowestPosition = yPosition;
                    lowestGridNodeData = gridNodeData;
                }
            }
        }

        // When no node qualifies, nothing is exploded.
        if (lowestGridNodeData != null)
        {
            _gameplayNoAllocCommands.ExplodeGridNodesCommand.Execute(
                new alsanor.spiritbubbles.gameplay.ExplodeGridNodesEffectData(
                    new List<alsanor.spiritbubbles.gameplay.GridNodeData> {lowestGridNodeData},
                    alsanor.spiritbubbles.gameplay.GridNodesExplosionReason.FallingBubbleExpired
                )
            );
        }
    }

    [System.Diagnostics.Conditional("SPIRIT_BUBBLES_CI")]
    void CI_HandleBeatLevel()
    {
        // The objective update is bracketed by Begin and End state-change commands. It adds the
        // remaining amount to the objective, for example 30 - 12 = 18 when the goal is 30 and
        // progress is 12.
        _gameplayNoAllocCommands.BeginGameplayStateChangeCommand.Execute();
        _commandFactory.Get<alsanor.spiritbubbles.gameplay.UpdateObjectiveCommand>().Execute(_objectivesModel.objectiveType,
            _objectivesModel.goal - _objectivesModel.progress);
        _gameplayNoAllocCommands.EndGameplayStateChangeCommand.Execute();
    }
}
