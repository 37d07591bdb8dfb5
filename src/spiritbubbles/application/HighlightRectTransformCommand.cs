/*
 * Highlights a UI element by turning its RectTransform's world corners into a Rect and passing it
 * to HighlightScreenRectCommand. The command finishes when that highlight finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application {
	public class HighlightRectTransformCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory {private get;set;}

		public Coroutine ExecuteAsync(RectTransform rectTransform, HighlightShape shape, float scale = 1f, float timeOut = 0f)
		{
			return StartCoroutine (Run(rectTransform, shape, scale, timeOut));
		}

		IEnumerator Run(RectTransform rectTransform, HighlightShape shape, float scale = 1f, float timeOut = 0f)
		{
			// Calculate screen rect
			Vector3[] corners = new Vector3[4];
			rectTransform.GetWorldCorners(corners);
			// GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, so indices
			// 0 and 2 span the rect.
			Vector3 cornerBL = corners[0];
			Vector3 cornerTR = corners[2];
			Rect screenRect = new Rect(
				cornerBL,
				cornerTR - cornerBL);

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(screenRect, shape, scale, timeOut);
		}
	}
}
