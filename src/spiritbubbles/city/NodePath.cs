/*
 * Identifies a level by its city, branch and level numbers, and is valid only when all three are
 * positive. Equality compares the three fields, and the hash reuses ToFormattedId, so paths that
 * are equal always hash alike.
 */
using System;

using UnityEngine.Assertions;

namespace alsanor.spiritbubbles.city
{
	[Serializable]
	public struct NodePath : IEquatable<NodePath>
	{
		
		public int city;
		public int branch;
		public int level;

		
		public NodePath(int city, int branch, int level)
		{
			this.city = city;
			this.branch = branch;
			this.level = level;
		}

		
		public bool IsValid()
		{
			return this.city > 0 && this.branch > 0 && this.level > 0;
		}

		
		public bool IsOnTheMainBranch()
		{
			return this.branch == BranchConstants.MAIN_BRANCH;
		}

		
		public override string ToString()
		{
			// Pads each part to at least three digits. Example: (2,1,15) gives "002-001-015".
			return string.Format("{0:D3}-{1:D3}-{2:D3}", this.city, this.branch, this.level);
		}

		
		public int ToFormattedId()
		{
			// Example: (2,1,15) gives 15 + 1000 + 200000 = 201015. Once a level reaches 1000 or a
			// branch reaches 100, the parts overlap, so different paths can share this id.
			return this.level + this.branch * 1000 + this.city * 100000;
		}

		
		public override bool Equals(Object other)
		{
			bool ret;
			
			// Null or any boxed value of another type compares unequal.
			if (other is NodePath)
			{
				NodePath otherNode = (NodePath)other;
				ret = this.Equals(otherNode);
			}
			else
			{
				// Sadly you can't compare something that's not a level
				ret = false;
			}
			return ret;
		}

		
		public bool Equals(NodePath other)
		{
			return this.city == other.city && this.branch == other.branch && this.level == other.level;
		}

		
		public override int GetHashCode()
		{
			return this.ToFormattedId();
		}

		#region operators

		
		public static bool operator ==(NodePath a, NodePath b)
		{
			return a.Equals(b);
		}

		
		public static bool operator !=(NodePath a, NodePath b)
		{
			return !a.Equals(b);
		}

		#endregion
	}
}
