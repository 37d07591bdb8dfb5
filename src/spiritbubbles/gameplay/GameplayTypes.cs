/*
 * Small shared gameplay types: a culling record for physics objects, plus enums for power-up spawn
 * side, pause cause, power-up phase, score source, waypoint progress and tutorial popups.
 */
using UnityEngine;
using System.Collections.Generic;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Keeps an object's starting height together with its node in a culling linked list, so the
	/// object can leave that list without a search.
	/// </summary>
	public struct PhysicsCullingInfo<T>
	{
		public float initialYPos;
		public LinkedListNode<T> cullingListNode;
	}

	public enum PowerUpSpawningDirection
	{
		None = 0,
		TopLeft = 1,
		TopRight = 2
	}

	public enum PauseReason
	{
		None = 0,
		Player = 1,
		ChainReaction = 2,
		GameLogic = 3,
		Tutorial = 4
	}

	public enum PowerUpState
	{
		OnBubble = 0,
		Active = 1
	}

	public enum ScoreEarningReason
	{
		Explosion = 0,
		Drop = 1
	}

	public enum MineCartWaypointState
	{
		NotPassed = 0,
		Next = 1,
		NextActivated = 2,
		Passed = 3
	}

	public enum TutorialPopupType
	{
		None = 0,
		MatchThree = 1,
		BubbleBounce = 2,
		ChainReaction = 3,
		GoldenHinge = 4,
		Collectible = 5,
		Companion = 6,
		ObjectiveBalloonBlock = 7,
		ObjectiveBalloonBounce = 8,
		ObjectiveFire = 9,
		RemoveHingeBoost = 10,
		FireballBoost = 11
	}
}
