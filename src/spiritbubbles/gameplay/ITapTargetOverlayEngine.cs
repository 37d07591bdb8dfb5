/*
 * Contract that shows tap targets and hides them, with a flag saying whether the hidden one was
 * selected.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public interface ITapTargetOverlayEngine : IBaseEngine
	{
		void ShowTapTarget(TapTargetData targetData);
		void HideTapTarget(TapTargetData targetData, bool isSelectedTarget);
	}
}
