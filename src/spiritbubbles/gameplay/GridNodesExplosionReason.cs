/*
 * Why grid nodes exploded, covering expiry, lives, grid hits, spikes, cleared objectives,
 * power-ups and boosts; FallingBubbleExpired is 0.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum GridNodesExplosionReason
    {
        FallingBubbleExpired,
        ShotBubbleRanOutOfLives,
        ShotToGrid,
        GridOrFallingToGrid,
        FireObjectiveRoomCleared,
        ObjectiveObstacleCleared,
        PowerUp,
        ShotToSpikes,
        GridOrFallingToSpikes,
        Boost
    }
}
