using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Builds the level's bouncers, its string bouncer pins, and the strings stretched between
	/// pairs of pins.
	/// </summary>
	public class BuildBouncersCommand : BaseCommand
	{
		[Inject]
		public IBouncersEngine _bouncersEngine { private get; set; }

		/// <summary>
		/// A string naming a pin id that the level lacks, or naming fewer than two pins, is logged
		/// and left out; a repeated pin id keeps the last pin.
		/// </summary>
		public void Execute(LevelConfig levelConfig)
		{
			foreach (BouncerConfig bouncerConfig in levelConfig.bouncers)
			{
				_bouncersEngine.CreateBouncer(new BouncersEngine.CreateBouncerVO(bouncerConfig, new BouncerData()));
			}

			var stringBouncers = new Dictionary<int, StringBouncerData>();
			foreach (StringBouncerConfig stringBouncerConfig in levelConfig.stringBouncers)
			{
				var stringBouncerData = new StringBouncerData();
				_bouncersEngine.CreateStringBouncer(new BouncersEngine.CreateStringBouncerVO(stringBouncerConfig, stringBouncerData));
				stringBouncers[stringBouncerConfig.id] = stringBouncerData;
			}

			foreach (StringBouncerConnectionConfig connectionConfig in levelConfig.stringBouncerConnections)
			{
				StringBouncerData node1, node2;
				if (connectionConfig.bouncerRefs.Count < 2
					|| !stringBouncers.TryGetValue(connectionConfig.bouncerRefs[0], out node1)
					|| !stringBouncers.TryGetValue(connectionConfig.bouncerRefs[1], out node2))
				{
					SBDebug.LogError("String bouncer connection names missing pins", string.Join(",", connectionConfig.bouncerRefs));
					continue;
				}

				var connection = new StringBouncerConnectionData
				{
					node1 = node1,
					node2 = node2
				};
				node1.connections.Add(connection);
				node2.connections.Add(connection);
				node1.adjacentBouncers.Add(node2);
				node2.adjacentBouncers.Add(node1);

				_bouncersEngine.CreateStringBouncerConnection(connection);
			}
		}
	}
}
