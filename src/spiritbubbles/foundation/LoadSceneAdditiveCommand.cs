using System.Collections;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace alsanor.spiritbubbles.foundation
{
	/// <summary>
	/// Loads a scene on top of the open ones, then injects its root with this context's injector
	/// and calls OnPostConstruct. The scene is named after the root type unless a name is given.
	/// </summary>
	public class LoadSceneAdditiveCommand<TRoot> : BaseAsyncCommand where TRoot : SceneRoot
	{
		[Inject] public IInjectionBinder _injectionBinder { private get; set; }

		public TRoot LoadedSceneRoot { get; private set; }

		public Coroutine ExecuteAsync(string sceneName = null)
		{
			return StartCoroutine(LoadRoutine(sceneName ?? typeof(TRoot).Name));
		}

		IEnumerator LoadRoutine(string sceneName)
		{
			yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
			// The root is looked up in the scene just loaded, since an earlier copy may still be open.
			foreach (var rootObject in SceneManager.GetSceneAt(SceneManager.sceneCount - 1).GetRootGameObjects())
			{
				LoadedSceneRoot = rootObject.GetComponentInChildren<TRoot>();
				if (LoadedSceneRoot != null)
				{
					break;
				}
			}
			if (LoadedSceneRoot == null)
			{
				SBDebug.LogError("No " + typeof(TRoot).Name + " in scene " + sceneName);
				yield break;
			}
			_injectionBinder.injector.Inject(LoadedSceneRoot);
			LoadedSceneRoot.OnPostConstruct();
		}
	}
}
