using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Builds the fire objective: its rooms from the bottom of the level up, each with its
	/// flammables and the delimiter above it, queued in the fire objective model, and the
	/// flammables recorded by config id for the logic blocks built later.
	/// </summary>
	public class BuildFireObjectiveCommand : BaseCommand
	{
		[Inject]
		public FireObjectiveModel _fireObjectiveModel { private get; set; }

		[Inject]
		public IFireObjectiveEngine _fireObjectiveEngine { private get; set; }

		/// <summary>
		/// A repeated flammable id overwrites the earlier entry in the map.
		/// </summary>
		public void Execute(LevelConfig levelConfig, ref Dictionary<int, FireObjectiveFlammableData> createdObjectiveFlammable)
		{
			var flammableVOs = new List<FireObjectiveEngine.CreateFlammableVO>();
			var delimiterVOs = new List<FireObjectiveEngine.CreateDelimiterVO>();

			foreach (FireObjectiveRoomConfig roomConfig in levelConfig.fireObjectiveRooms)
			{
				var room = new FireObjectiveRoom();

				foreach (FireObjectiveFlammableConfig flammableConfig in roomConfig.flammables)
				{
					var flammableData = new FireObjectiveFlammableData
					{
						isLit = false
					};
					room.flammables.Add(flammableData);
					flammableVOs.Add(new FireObjectiveEngine.CreateFlammableVO
					{
						data = flammableData,
						config = flammableConfig
					});
					createdObjectiveFlammable[flammableConfig.id] = flammableData;
				}

				room.delimiter = new FireObjectiveDelimiterData
				{
					isOpen = false
				};
				delimiterVOs.Add(new FireObjectiveEngine.CreateDelimiterVO
				{
					data = room.delimiter,
					config = roomConfig.delimiter
				});

				_fireObjectiveModel.roomsQueue.Enqueue(room);
			}

			_fireObjectiveEngine.CreateFlammables(flammableVOs);
			_fireObjectiveEngine.CreateDelimiters(delimiterVOs);
		}
	}
}
