/*
 * A NodePath paired with a tier number. City, Branch and Index read and write the nested path's
 * fields in place, and both the string form and the numeric id extend the path's own forms with
 * the tier.
 */
using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.city
{
	[Serializable]
	public struct TierPath
	{
		public NodePath nodePath;
		public int tier;

		public TierPath(NodePath nodePath, int tier)
		{
			this.nodePath = nodePath;
			this.tier = tier;
		}

		public int City
		{
			get
			{
				return this.nodePath.city;
			}
			set
			{
				this.nodePath.city = value;
			}
		}

		public int Branch
		{
			get
			{
				return this.nodePath.branch;
			}
			set
			{
				this.nodePath.branch = value;
			}
		}

		public int Index
		{
			get
			{
				return this.nodePath.level;
			}
			set
			{
				this.nodePath.level = value;
			}
		}

		public int ToFormattedId()
		{
			// Example: (2,1,15) with tier 3 gives 201015 * 10 + 3 = 2010153. A tier of 10 or more
			// carries into the level digits.
			return this.tier + this.nodePath.ToFormattedId() * 10;
		}

		public override string ToString()
		{
			// Example: "002-001-015-3".
			return string.Format("{0}-{1:D1}", this.nodePath.ToString(), this.tier);
		}

		/// <summary>
		/// Writes or overwrites five keys in the caller's dictionary, including the combined id
		/// from ToFormattedId.
		/// </summary>
		public void AddParametersToTrackingCall(Dictionary<string, object> data)
		{
			data["lvl_cty"] = this.nodePath.city;
			data["lvl_brch"] = this.nodePath.branch;
			data["lvl_lvl"] = this.nodePath.level;
			data["lvl_ep"] = this.tier;
			data["lvl_id"] = this.ToFormattedId();
		}

		public bool IsValid()
		{
			return this.nodePath.IsValid() && this.tier > 0;
		}
	}
}
