using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
	/// <summary>
	/// Loads the level's background scene from the current city's content, beside the gameplay
	/// scene, and binds its camera to follow the gameplay camera with parallax.
	/// </summary>
	public class LoadLevelBackgroundCommand : BaseAsyncCommand
	{
		/// <summary>
		/// How far the background moves for each unit the camera moves.
		/// </summary>
		private const float PARALLAX_COEFFICIENT = 0.5f;

		[Inject] public ContentService _contentService { private get; set; }
		[Inject] public ILevelBackgroundEngine _levelBackgroundEngine { private get; set; }

		public Coroutine ExecuteAsync(string backgroundId)
		{
			return StartCoroutine(Run(backgroundId));
		}

		/// <summary>
		/// A level without a background id keeps the scene's plain backdrop.
		/// </summary>
		private IEnumerator Run(string backgroundId)
		{
			if (string.IsNullOrEmpty(backgroundId))
			{
				SBDebug.LogWarning("Level has no background");
				yield break;
			}
			yield return _contentService.GetCurrentCityContentLoader().LoadCityScene(backgroundId);

			var backgroundSceneRoot = SceneRoot.GetInstance<BackgroundSceneRoot>();
			Camera sceneCamera = backgroundSceneRoot != null ? backgroundSceneRoot.GetComponentInChildren<Camera>(true) : null;
			if (sceneCamera == null)
			{
				SBDebug.LogWarning("Level background has no camera", backgroundId);
				yield break;
			}
			_levelBackgroundEngine.BindCamera(sceneCamera, PARALLAX_COEFFICIENT);
		}
	}
}
