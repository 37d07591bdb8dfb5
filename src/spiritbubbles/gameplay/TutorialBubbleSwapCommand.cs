/*
 * Runs the bubble swap tutorial. It highlights a circle over the cannon's two swap areas and opens
 * the tutorial dialog, then waits for the highlight command to finish. After that it dismisses the
 * dialog, swaps the cannon bubbles and records the funnel step.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	public class TutorialBubbleSwapCommand : AsyncCommand
	{
		#region Dependencies

		[Inject] public CommandFactory _commandFactory { private get; set; }

		[Inject] public ICannonEngine _cannonEngine { private get; set; }
		[Inject] public IGameplayCameraEngine _gameplayCameraEngine { private get; set; }

		#endregion

		protected override IEnumerator Run()
		{
			Coroutine highlightRoutineWaitingForTap = _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(CalculateHighlightRect(), HighlightShape.Circle, 1f);

			// The dialog command is not awaited; only the highlight coroutine decides when the
			// tutorial moves on.
			_commandFactory.Get<ShowModalDialogCommand<GameplayTutorialBubbleSwapRoot>>().ExecuteAsync();

			yield return highlightRoutineWaitingForTap;

			SceneRoot.GetInstance<GameplayTutorialBubbleSwapRoot>().Dismiss();
			_commandFactory.Get<SwapCannonBubblesCommand>().Execute();
			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.level3_tapped_swap);
		}

		private Rect CalculateHighlightRect()
		{
			BubblesSwapArea.Data data = _cannonEngine.GetSwapAreaData();
			Camera gameplayCamera = _gameplayCameraEngine.GetCamera();

			float radius = Mathf.Max(data.queuedBubbleSwapAreaRadius, data.loadedBubbleSwapAreaRadius);
			Vector3 center = (data.queuedBubbleSwapAreaCenter + data.loadedBubbleSwapAreaCenter) / 2f;
			// The square around the midpoint covers both circles. For example, centers (0,0,0) and
			// (2,0,0) with radii 0.5 and 0.7 give center (1,0,0) and a half extent of 1 + 0.7 =
			// 1.7.
			float halfExtent = (center - data.queuedBubbleSwapAreaCenter).magnitude + radius;

			Vector3 bubbleBottomLeftWorldPoint = center - halfExtent * Vector3.one, bubbleTopRightWorldPoint = center + halfExtent * Vector3.one;

			Vector3 bubbleBottomLeftScreenPoint = gameplayCamera.WorldToScreenPoint(bubbleBottomLeftWorldPoint);
			Vector3 bubbleTopRightScreenPoint = gameplayCamera.WorldToScreenPoint(bubbleTopRightWorldPoint);

			// The size is the difference between the projected corners, and their z values are
			// dropped in the conversion to Vector2.
			return new Rect(bubbleBottomLeftScreenPoint, bubbleTopRightScreenPoint - bubbleBottomLeftScreenPoint);
		}
	}
}
