/*
 * Scales a screen rect about its centre and shows it through ShowHighlightAreaCommand. The command
 * finishes when that highlight closes.
 */
using UnityEngine;
using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application {
	public class HighlightScreenRectCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory {private get;set;}

		public Coroutine ExecuteAsync(Rect screenRect, HighlightShape shape, float scale = 1f, float timeOut = 0f)
		{
			return StartCoroutine (Run(screenRect, shape, scale, timeOut));
		}

		IEnumerator Run(Rect screenRect, HighlightShape shape, float scale = 1f, float timeOut = 0f)
		{
			HighlightAreaRoot.Data data = new HighlightAreaRoot.Data ();
			data.shape = shape;
			data.timeOut = timeOut;

			if (scale == 1f) {
				data.screenHighlightArea = screenRect;
			} else {
				Vector2 scaledSize = scale * screenRect.size;
				// Shifts the rect by half the size change so the centre stays put: (100,100) with
				// size 200x100 at scale 1.3 becomes (70,85) with size 260x130, and the centre
				// stays at (200,150).
				Vector2 scaledPosition = screenRect.position + (1f - scale) * 0.5f * screenRect.size;
				data.screenHighlightArea = new Rect (scaledPosition, scaledSize);
			} 

			// Show highlight
			yield return _commandFactory.Get<ShowHighlightAreaCommand>().ExecuteAsync(data);

		}
	}
}
