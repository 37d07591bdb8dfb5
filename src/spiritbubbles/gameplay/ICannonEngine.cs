/*
 * Cannon engine: loads current and next bubbles, swaps or recolors them, handles drag, tap and
 * per-frame updates, shows shots left and animations, and raises shoot and swap requests as
 * signals.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface ICannonEngine : IBaseEngine
    {
        void Load(CannonBubbleData currentBubble, CannonBubbleData nextBubble);
        void RemoveCurrentBubble(CannonBubbleData bubble);
        /// <summary>
        /// Takes both bubbles in the same current-then-next order as Load.
        /// </summary>
        void Swap(CannonBubbleData currentBubble, CannonBubbleData nextBubble);
        void ChangeBubbleColor(CannonBubbleData bubble);
        void UpdateLock(bool isLocked);
        void HandleDragInput(Vector2 position, GameplayInputEngine.DragInputState state);
        void HandleTapInput(Vector2 position);
        void HandleUpdate(float dt);
        void ShootFireworkBubble(float angle);
        void SetShotsLeftDisplay(int amount);
        void PlayCharacterAnimation(CannonCharacterAnimation animation);
        void Hide();
        void Show();
        BubblesSwapArea.Data GetSwapAreaData();

        Signal<CannonEngine.ShootBubbleVO> RequestShootBubble { get; }
        Signal RequestSwapBubbles { get; }
    }
}
