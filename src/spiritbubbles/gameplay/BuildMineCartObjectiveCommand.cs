using System.Collections.Generic;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Builds the mine cart objective: one waypoint per config entry, sorted by editor index, and
    /// the cart placed at the first one.
    /// </summary>
    public class BuildMineCartObjectiveCommand : BaseCommand
    {
        [Inject]
        public MineCartObjectiveModel _mineCartObjectiveModel { private get; set; }

        [Inject]
        public IMineCartObjectiveEngine _mineCartObjectiveEngine { private get; set; }

        public void Execute(LevelConfig levelConfig)
        {
            List<MineCartObjectiveEngine.CreateWaypointVO> waypointsVO = new List<MineCartObjectiveEngine.CreateWaypointVO>();

            // We save the current waypoint for the minecart
            MineCartWaypointData currentWaypoint = null;

            foreach (var waypointConfig in levelConfig.mineCartWaypoints)
            {

                MineCartWaypointData waypointData = new MineCartWaypointData()
                {
                    editorIndex = waypointConfig.index,
                    state = MineCartWaypointState.NotPassed
                };

                waypointsVO.Add(
                               new MineCartObjectiveEngine.CreateWaypointVO()
                               {
                                   data = waypointData,
                                   config = waypointConfig
                               }
                );

                _mineCartObjectiveModel.waypoints.Add(waypointData);
            }

            // A level with waypoints needs at least two of them, since index 1 is read; a single
            // waypoint throws.
            if (_mineCartObjectiveModel.waypoints.Count > 0)
            {
                //sort the list by editor path index
                _mineCartObjectiveModel.waypoints.Sort((w1, w2) => { return w1.editorIndex.CompareTo(w2.editorIndex); });

                //the mineCart spawns ouside the bubble locations, so we mark the first waypoint as passed
                _mineCartObjectiveModel.waypoints[0].state = MineCartWaypointState.Passed;
                //the mineCart start moving to the second waypoint
                _mineCartObjectiveModel.waypoints[1].state = MineCartWaypointState.Next;
                _mineCartObjectiveModel.nextWaypointIndex = 1;

                //We save the current way point to initializate the mineCart
                currentWaypoint = _mineCartObjectiveModel.waypoints[0];
            }

            // With no waypoints the cart is created with a null current waypoint.
            _mineCartObjectiveEngine.CreateWaypoints(waypointsVO);
            _mineCartObjectiveEngine.CreateMineCart(currentWaypoint);
        }
    }
}
