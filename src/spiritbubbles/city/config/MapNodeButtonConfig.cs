/*
 * Identity and map position of one node button. The parameterless constructor gives index 1 at the
 * origin with empty branch name and building id.
 */
using System;
using UnityEngine;

namespace alsanor.spiritbubbles.city.config
{
    [Serializable]
    public class MapNodeButtonConfig
    {
        public MapNodeButtonConfig()
        {
            BranchName = string.Empty;
            Index = 1;
            Position = new Vec2(0.0, 0.0);
            buildingId = string.Empty;
        }

        /// <summary>
        /// The Vector2 is converted into the serializable Vec2 type.
        /// </summary>
        public MapNodeButtonConfig(string branchName, int index, Vector2 position, string buildingId)
        {
            BranchName = branchName;
            Index = index;
            Position = new Vec2(position);
            this.buildingId = buildingId;
        }

        public string BranchName;

        public int Index;

        public Vec2 Position;

        public string buildingId;

        /// <summary>
        /// Neither constructor sets this field, so it stays 0 until assigned. The layout lookup
        /// matches on it rather than on BranchName.
        /// </summary>
        public int branchIndex;

        public bool IsRoot
        {
            get
            {
                // Root detection compares the branch name and index only, ignoring branchIndex.
                return BranchName == "main" && Index == 1;
            }
        }
    }
}
