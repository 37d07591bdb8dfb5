using System.Collections.Generic;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Decides the colours the cannon deals, from a cannon rule config: its colour groups, each
	/// as often as it is listed, mapped to this level's colours.
	/// </summary>
	public class CannonRule
	{
		/// <summary>
		/// Relative chance of dealing the colour just dealt again, per reduction type.
		/// </summary>
		private const float DEFAULT_REPEATED_COLOR_WEIGHT = 0.5f;
		private const float STRONG_REPEATED_COLOR_WEIGHT = 0.15f;

		public readonly CannonRuleConfig config;

		protected readonly Dictionary<ColorGroup, BubbleColor> _groupToColorMap;

		public CannonRule(CannonRuleConfig config, Dictionary<ColorGroup, BubbleColor> groupToColorMap)
		{
			this.config = config ?? new CannonRuleConfig();
			_groupToColorMap = groupToColorMap;
		}

		/// <summary>
		/// The next colour to load. When colorsInPlay is given and holds some of the rule's
		/// colours, only those are dealt; previousColor, the colour dealt last, is made less
		/// likely as the config's repeated colours reduction says.
		/// </summary>
		public virtual BubbleColor PickColor(BubbleColor? previousColor, ICollection<BubbleColor> colorsInPlay)
		{
			List<BubbleColor> candidates = GetCandidateColors();
			if (colorsInPlay != null)
			{
				List<BubbleColor> inPlay = candidates.FindAll(colorsInPlay.Contains);
				if (inPlay.Count > 0)
				{
					candidates = inPlay;
				}
			}

			float repeatedColorWeight = config.repeatedColorsReduction == RepeatedColorsReductionType.Strong
				? STRONG_REPEATED_COLOR_WEIGHT
				: DEFAULT_REPEATED_COLOR_WEIGHT;
			return candidates.WeightedRandomElement(color =>
				previousColor.HasValue && color == previousColor.Value ? repeatedColorWeight : 1f);
		}

		/// <summary>
		/// The colours of the config's groups, each as often as its group is listed; every mapped
		/// colour once when the config lists none.
		/// </summary>
		protected List<BubbleColor> GetCandidateColors()
		{
			var colors = new List<BubbleColor>();
			foreach (var colorGroup in config.colorGroups)
			{
				BubbleColor color;
				if (_groupToColorMap.TryGetValue(colorGroup, out color))
				{
					colors.Add(color);
				}
			}
			if (colors.Count == 0)
			{
				colors.AddRange(_groupToColorMap.Values);
			}
			return colors;
		}
	}

	/// <summary>
	/// Stacked on top of the level's rule for the fireworks at the end of a won level: deals the
	/// given colours, each as often as it is listed, regardless of what is in play.
	/// </summary>
	public class FireworkCannonRule : CannonRule
	{
		private readonly List<BubbleColor> _colors;

		public FireworkCannonRule(List<BubbleColor> colors, CannonRuleConfig config, Dictionary<ColorGroup, BubbleColor> groupToColorMap)
			: base(config, groupToColorMap)
		{
			_colors = colors;
		}

		public override BubbleColor PickColor(BubbleColor? previousColor, ICollection<BubbleColor> colorsInPlay)
		{
			return _colors.Count > 0 ? _colors.RandomElement() : GetCandidateColors().RandomElement();
		}
	}
}
