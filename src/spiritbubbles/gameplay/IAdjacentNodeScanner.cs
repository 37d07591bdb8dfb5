/*
 * Reports the adjacent node scan radius as a float.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public interface IAdjacentNodeScanner
    {
        float GetAdjacentNodeScanRadius();
    }
}
