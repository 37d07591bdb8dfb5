/*
 * Base for spawn-candidate filters: a subclass judges one bubble at a time and Execute collects
 * the passing bubbles in input order. By default, when no bubble passes, the input list object
 * itself is returned, so a filter in a chain cannot empty the candidates unless a subclass turns
 * that off.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	public abstract class BaseSpawnPowerUpFilter
	{
		protected abstract bool Filter(BubbleData bubbleData);

		private bool _isPreventingEmptyResult = true;

		public List<BubbleData> GetFilterResult(List<BubbleData> bubbles)
		{
			return Execute(bubbles);
		}

		protected bool IsPreventingEmptyResult
		{
			set
			{
				_isPreventingEmptyResult = value;
			}
		}

		protected virtual List<BubbleData> Execute(List<BubbleData> bubbles)
		{
			List<BubbleData> ret = new List<BubbleData>(bubbles.Count);

			foreach (BubbleData bubble in bubbles)
			{
				if(Filter(bubble))
				{
					ret.Add(bubble);
				}
			}
			if(_isPreventingEmptyResult && ret.Count == 0)
			{
				ret = bubbles;
			}

			return ret;
		}
	}
}
