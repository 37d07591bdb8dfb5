/*
 * Implemented by any object that carries a GridNodeData.
 */
namespace alsanor.spiritbubbles.gameplay
{
	public interface IGridNodeData
	{
		GridNodeData GridNodeData { get; }
	}
}
