using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Hands the player's drags, taps and the frame updates to the cannon engine, which aims and
	/// asks to shoot or swap; those requests become commands. The cannon engine ignores input
	/// while it is locked or hidden.
	/// </summary>
	public class CannonController : BaseCommandController
	{
		[Inject] public GameplayNoAllocCommands _gameplayNoAllocCommands { private get; set; }
		[Inject] public IGameplayInputEngine _gameplayInputEngine { private get; set; }
		[Inject] public ICannonEngine _cannonEngine { private get; set; }
		[Inject] public IUpdateEngine _updateEngine { private get; set; }

		protected override void OnPostConstruct()
		{
			_gameplayInputEngine.DragSignal.AddListener(HandleDrag);
			_gameplayInputEngine.TapSignal.AddListener(HandleTap);
			_updateEngine.UpdateSignal.AddListener(HandleUpdate);
			_cannonEngine.RequestShootBubble.AddListener(HandleRequestShootBubble);
			_cannonEngine.RequestSwapBubbles.AddListener(HandleRequestSwapBubbles);
		}

		protected override void OnDeconstruct()
		{
			_gameplayInputEngine.DragSignal.RemoveListener(HandleDrag);
			_gameplayInputEngine.TapSignal.RemoveListener(HandleTap);
			_updateEngine.UpdateSignal.RemoveListener(HandleUpdate);
			_cannonEngine.RequestShootBubble.RemoveListener(HandleRequestShootBubble);
			_cannonEngine.RequestSwapBubbles.RemoveListener(HandleRequestSwapBubbles);
		}

		private void HandleDrag(Vector2 position, GameplayInputEngine.DragInputState state)
		{
			_cannonEngine.HandleDragInput(position, state);
		}

		private void HandleTap(Vector2 position)
		{
			_cannonEngine.HandleTapInput(position);
		}

		private void HandleUpdate(float dt)
		{
			_cannonEngine.HandleUpdate(dt);
		}

		private void HandleRequestShootBubble(CannonEngine.ShootBubbleVO shootBubbleVO)
		{
			_gameplayNoAllocCommands.ShootBubbleCommand.Execute(shootBubbleVO);
		}

		private void HandleRequestSwapBubbles()
		{
			GetCommand<SwapCannonBubblesCommand>().Execute();
		}
	}
}
