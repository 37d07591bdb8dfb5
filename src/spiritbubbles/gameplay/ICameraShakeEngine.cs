/*
 * Triggers a shake given the count of grid nodes that exploded.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public interface ICameraShakeEngine
    {
        void ShakeWithGridNodesExploded(int gridNodesCount);
    }
}
