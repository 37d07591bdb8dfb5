/*
 * Bubble layer: creates grid bubbles, snaps, removes, drops and shoots them, reads back position,
 * rotation and velocity, adjusts collision and forces, and reports collisions through four
 * signals.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IBubblesEngine : IBaseEngine
    {
        void CreateBubble(BubblesEngine.GridBubbleVO gridBubble);
        void UpdateBubblePhysicsConfiguration(BubbleData bubble);
        /// <summary>
        /// Takes the colliding bubble first and the target second.
        /// </summary>
        void SnapBubble(BubbleData collidingBubble, BubbleData targetBubble);
        void RemoveBubbles(List<BubbleData> bubbles);
        void RemoveBubble(BubbleData bubbleData);
        /// <summary>
        /// List and single overloads exist for both dropping and removing.
        /// </summary>
        void DropBubbles(List<BubbleData> droppingBubbles);
        void DropBubble(BubbleData droppingBubble);
        /// <summary>
        /// Angle is a float and start position a Vector3, though positions are read back as
        /// Vector2.
        /// </summary>
        void ShootBubble(BubbleData bubble, float angle, Vector3 startPosition);
        Vector2 GetBubblePosition(BubbleData bubble);
        Quaternion GetBubbleRotation(BubbleData bubble);
        Vector2 GetBubbleVelocity(BubbleData bubble);
        void MakeBubbleCollisionDiscrete(BubbleData bubble);
        /// <summary>
        /// Returns whether space is free next to the bubble in the given PowerUpSpawningDirection.
        /// </summary>
        bool CheckFreeSpace(BubbleData bubble, PowerUpSpawningDirection direction);
        void MakeBubbleFallThrough(BubbleData bubbleData);
        void ApplyForceToBubble(BubbleData bubbleData, Vector2 force);
        void AttachFireToBubble(BubbleData bubbleData);

        Signal<BubbleData, BubbleData> BubbleBubblePreCollidesSignal { get; }
        Signal<BubbleData, BubbleData> BubbleBubbleCollidesSignal { get; }
        Signal<BubbleData, LiftingBalloonData> BubbleLiftingBalloonCollisionSignal { get; }
        Signal<BubbleData> BubbleObstacleCollidesSignal { get; }
    }
}
