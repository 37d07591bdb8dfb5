using System.Collections.Generic;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Fills the cannon: the next bubble moves up to current, and the empty places get new
	/// bubbles, as many as shots are left (at most a current and a next one). Colours come from
	/// the queued colours first, then from the cannon rule in force, which keeps to the colours
	/// completely on screen. A loaded colour no longer on screen is picked again.
	/// </summary>
	public class LoadCannonCommand : BaseNoAllocCommand
	{
		[Inject] public CannonModel _cannonModel { private get; set; }
		[Inject] public GameplayStateModel _gameplayStateModel { private get; set; }
		[Inject] public ICannonEngine _cannonEngine { private get; set; }

		public void Execute()
		{
			CannonModel cannon = _cannonModel;
			if (cannon.currentBubble == null)
			{
				cannon.currentBubble = cannon.nextBubble;
				cannon.nextBubble = null;
			}

			if (cannon.shotsLeft < 1)
			{
				cannon.currentBubble = null;
			}
			else if (cannon.currentBubble == null)
			{
				cannon.currentBubble = new CannonBubbleData { color = PickColor(null) };
			}
			else
			{
				KeepColorInPlay(cannon.currentBubble, null);
			}

			if (cannon.shotsLeft < 2)
			{
				cannon.nextBubble = null;
			}
			else if (cannon.nextBubble == null)
			{
				cannon.nextBubble = new CannonBubbleData { color = PickColor(cannon.currentBubble.color) };
			}
			else
			{
				KeepColorInPlay(cannon.nextBubble, cannon.currentBubble.color);
			}

			_cannonEngine.Load(cannon.currentBubble, cannon.nextBubble);
			_cannonEngine.SetShotsLeftDisplay(cannon.shotsLeft);
		}

		private BubbleColor PickColor(BubbleColor? previousColor)
		{
			if (_cannonModel.queuedColors.Count > 0)
			{
				return _cannonModel.queuedColors.Dequeue();
			}
			return _cannonModel.CurrentCannonRule.PickColor(previousColor, ColorsInPlay);
		}

		/// <summary>
		/// Bubbles loaded under the fireworks rule keep their colours.
		/// </summary>
		private void KeepColorInPlay(CannonBubbleData bubble, BubbleColor? previousColor)
		{
			List<BubbleColor> colorsInPlay = ColorsInPlay;
			if (colorsInPlay.Count == 0 || colorsInPlay.Contains(bubble.color) || _cannonModel.CurrentCannonRule is FireworkCannonRule)
			{
				return;
			}
			BubbleColor color = _cannonModel.CurrentCannonRule.PickColor(previousColor, colorsInPlay);
			if (colorsInPlay.Contains(color))
			{
				bubble.color = color;
			}
		}

		private List<BubbleColor> ColorsInPlay
		{
			get { return _gameplayStateModel.completelyOnScreenColors; }
		}
	}
}
