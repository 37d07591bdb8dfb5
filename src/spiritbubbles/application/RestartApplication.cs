/*
 * Restarts by creating a persistent GameObject carrying this component. Its Start loads the
 * Application scene, then hides the loading screen and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class RestartApplication : MonoBehaviour
	{
		public static void Restart()
		{
			var go = new GameObject("RestartApplication");
			DontDestroyOnLoad(go);
			LoadingRoot.Show();
			
			go.AddComponent<RestartApplication>();
		}

		IEnumerator Start()
		{
			yield return SceneManager.LoadSceneAsync("Application");
			LoadingRoot.Hide();
			Destroy(gameObject);
		}
	}
}
