using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// While its input line is on (always, with none), companion power-ups are drawn to the grid
	/// nodes still in the grid of the grid groups it names (see SpawnPowerUpCommand).
	/// </summary>
	public class PowerUpAttractorSwitchBlock : LogicBlock
	{
		private readonly List<GridGroupBlock> _gridGroups = new List<GridGroupBlock>();
		private LogicLine _inputLine;

		/// <summary>
		/// A reference to a grid group id that the level lacks is logged and left out.
		/// </summary>
		public void Setup(PowerUpAttractorSwitchConfig config, LogicLineDeserializer logicLineDeserializer, Dictionary<int, GridGroupBlock> gridGroups)
		{
			_inputLine = logicLineDeserializer.GetLogicLine(config.inputLine);
			foreach (int gridGroupRef in config.gridGroupRefs)
			{
				GridGroupBlock gridGroup;
				if (gridGroups.TryGetValue(gridGroupRef, out gridGroup))
				{
					_gridGroups.Add(gridGroup);
				}
				else
				{
					SBDebug.LogError("Power-up attractor names a missing grid group", gridGroupRef.ToString());
				}
			}
		}

		private bool IsActive
		{
			get { return !IsLogicDisabled && (_inputLine == null || _inputLine.IsOn); }
		}

		/// <summary>
		/// A new list: empty while the switch is off.
		/// </summary>
		public List<GridNodeData> GetAttractingGridNodes()
		{
			var gridNodes = new List<GridNodeData>();
			if (IsActive)
			{
				foreach (GridGroupBlock gridGroup in _gridGroups)
				{
					gridGroup.GetGridNodesInGrid(gridNodes);
				}
			}
			return gridNodes;
		}
	}
}
