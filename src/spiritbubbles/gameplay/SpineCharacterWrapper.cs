using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Plays a Spine character's animations by name in sets (see SpineCharacterAnimationSet):
	/// switching sets plays the old set's outro, then the new set's intro, then its loop. A one-shot
	/// animation interrupts whatever plays and hands back to the current set's loop. Each
	/// animation played once lasts oneShotDuration seconds.
	/// </summary>
	public class SpineCharacterWrapper : MonoBehaviour
	{
		public float oneShotDuration = 1f;

		private readonly Queue<string> _queuedOneShots = new Queue<string>();
		private SpineCharacterAnimationSet _currentSet;
		private bool _isCurrentLooping;
		private float _timeLeft;

		public void SwitchToAnimationSet(SpineCharacterAnimationSet animationSet, bool isSkippingExit = false)
		{
			_queuedOneShots.Clear();
			if (!isSkippingExit && _currentSet != null && _currentSet.outroAnimation != null)
			{
				_queuedOneShots.Enqueue(_currentSet.outroAnimation);
			}
			if (animationSet.introAnimation != null)
			{
				_queuedOneShots.Enqueue(animationSet.introAnimation);
			}
			_currentSet = animationSet;
			PlayNext();
		}

		public void InterruptWithOneShotAnimation(string animationName)
		{
			_queuedOneShots.Clear();
			_queuedOneShots.Enqueue(animationName);
			PlayNext();
		}

		private void Update()
		{
			if (_isCurrentLooping || _timeLeft <= 0f)
			{
				return;
			}
			_timeLeft -= Time.deltaTime;
			if (_timeLeft <= 0f)
			{
				PlayNext();
			}
		}

		private void PlayNext()
		{
			if (_queuedOneShots.Count > 0)
			{
				_queuedOneShots.Dequeue();
				_isCurrentLooping = false;
				_timeLeft = oneShotDuration;
			}
			else if (_currentSet != null && _currentSet.loopAnimation != null)
			{
				_isCurrentLooping = true;
			}
			else
			{
				// Nothing more to play: the last animation holds its end.
				_timeLeft = 0f;
			}
		}
	}
}
