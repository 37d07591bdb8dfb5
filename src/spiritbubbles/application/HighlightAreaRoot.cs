/*
 * Frames a screen rectangle for the tutorial. It enables one highlight image according to the
 * shape, places a curves panel on the rectangle and sizes four blocking rects to cover the rest of
 * the screen. Configure also sets an optional real-time deadline. WaitForCompletion ends on a
 * continue click or when that deadline passes, then makes the continue button non-interactive.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
    
namespace alsanor.spiritbubbles.application {

    public class HighlightAreaRoot : NonModalTutorialSceneRoot {

		public RectTransform curvesPanel;
		public Image roundRectHighlight;
		public Image circleHighlight;
		public RectTransform blockingRect_B;
		public RectTransform blockingRect_T;
		public RectTransform blockingRect_L;
		public RectTransform blockingRect_R;

		float _timeOutTime;
		bool _canTimeOut;

		private static float OVERSHOT = 20f;

		public void Configure(Data data)
        {
			SetupHighlightType(data);
			SetupTimeOut(data);
			SetupHighlightArea(data);
        }

		private void SetupHighlightType(Data data)
        {
			switch (data.shape) {
				case HighlightShape.RoundRect:
					roundRectHighlight.gameObject.SetActive(true);
					circleHighlight.gameObject.SetActive(false);
					break;
				case HighlightShape.Circle:
					roundRectHighlight.gameObject.SetActive(false);
					circleHighlight.gameObject.SetActive(true);
					break;
				default:
					// An unsupported shape leaves both images in whatever state they were already
					// in.
					SBDebug.LogError("Unsupported highlight type " + data.shape);
					break;
			}
		}

		private void SetupTimeOut(Data data)
        {
			// A zero or negative timeOut disables the deadline; a value of 2 sets it two real-time
			// seconds from now.
			_canTimeOut = data.timeOut > 0f;
			if (_canTimeOut)
				_timeOutTime = Time.realtimeSinceStartup + data.timeOut;
		}

		private void SetupHighlightArea(Data data)
        {
			int screenWidth = Screen.width;
			int screenHeight = Screen.height;

			// snap position and area to pixels to prevent artifacts on round highlight
			Vector2 position = new Vector2 (
				Mathf.RoundToInt (data.screenHighlightArea.position.x),
				Mathf.RoundToInt (data.screenHighlightArea.position.y));
			Vector2 area = new Vector2 (
				Mathf.RoundToInt (data.screenHighlightArea.size.x),
				Mathf.RoundToInt (data.screenHighlightArea.size.y));

			this.curvesPanel.anchoredPosition = position;
			this.curvesPanel.sizeDelta = area;

			// blocking rects - overshoot so edges don't get visible because of the shadow
			this.blockingRect_B.anchoredPosition = new Vector2 (-1f * OVERSHOT, -1f * OVERSHOT);
			this.blockingRect_T.anchoredPosition = new Vector2 (-1f * OVERSHOT, 1f * OVERSHOT);

			// Example on a 1080x1920 screen with the area at (100,500) and size 200x300: bottom is
			// 1120x520, top 1120x1140, left 120x300 and right 800x300.
			this.blockingRect_B.sizeDelta = new Vector2 (screenWidth + 2f * OVERSHOT, position.y + OVERSHOT);
			this.blockingRect_T.sizeDelta = new Vector2 (screenWidth + 2f * OVERSHOT, screenHeight - position.y - area.y + OVERSHOT);

			this.blockingRect_L.anchoredPosition = new Vector2 (-1f * OVERSHOT, position.y);
			this.blockingRect_R.anchoredPosition = new Vector2 (1f * OVERSHOT, position.y);

			this.blockingRect_L.sizeDelta = new Vector2 (position.x + OVERSHOT, area.y);
			this.blockingRect_R.sizeDelta = new Vector2 (screenWidth - position.x - area.x + OVERSHOT, area.y);
		}

		public override IEnumerator WaitForCompletion()
        {
			while (!_isCompleted) {
				bool timedOut = _canTimeOut && Time.realtimeSinceStartup >= _timeOutTime;
				if (timedOut)
					break;
				yield return null;
			}
			// Disabling the button after the loop stops further clicks while the scene is closed
			// afterwards.
			continueButton.interactable = false;
        }

		public struct Data
		{
			public Rect           screenHighlightArea;
			public HighlightShape shape;
			public float		  timeOut;
		}

	}
}
