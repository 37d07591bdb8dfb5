/*
 * Tutorial names, covering two overlays and a set of popups. Each popup here matches a
 * TutorialPopupType entry by name but not by value: PopupMatchThree is 2 while MatchThree is 1.
 * Casting between the two enums therefore lands on the wrong entry.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.config
{
	public enum TutorialName
	{
		None = 0,
		OverlayAimHere = 1,
		PopupMatchThree = 2,
		PopupBubbleBounce = 3,
		PopupChainReaction = 4,
		PopupGoldenHinge = 5,
		OverlayBubbleSwap = 6,
		PopupCollectible = 7,
		PopupCompanion = 8,
		PopupObjectiveBalloonBlock = 9,
		PopupObjectiveBalloonBounce = 10,
		PopupObjectiveFire = 11,
		PopupRemoveHingeBoost = 12,
		PopupFireballBoost = 13
	}
}
