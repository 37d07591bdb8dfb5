using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay.config
{
	/// <summary>
	/// The colours a cannon rule deals: its colour groups, each as often as it is listed (none
	/// listed: every group), and how strongly it avoids dealing the same colour twice in a row.
	/// </summary>
	[Serializable]
	public class CannonRuleConfig
	{
		public List<ColorGroup> colorGroups = new List<ColorGroup>();
		public RepeatedColorsReductionType repeatedColorsReduction = RepeatedColorsReductionType.Default;
	}
}
