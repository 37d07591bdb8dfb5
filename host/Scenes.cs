using System;
using System.Linq;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The scenes the player can load, by name: the root types each holds (the engine stand-in fills the references that
// the scene file would set). Dialog scenes are named like their root type and need no entry.
public static class Scenes
{
	public static void Register()
	{
		Add("Application", typeof(ApplicationContextBootstrap), typeof(ApplicationRoot), typeof(CoroutineRunner),
			typeof(FeatureFlagsContainer), typeof(ApplicationServicesHolder), typeof(TimerServiceEngine), typeof(AudioEngine),
			typeof(BlockInputEngine), typeof(TrackingService), typeof(PaymentService), typeof(HelpshiftService),
			typeof(SpiritBubblesEventSystem));
		Add("Loading", typeof(LoadingRoot));
		Add("ForceUpdate", typeof(ForceUpdateRoot));
		Add("City", typeof(CityContextBootstrap), typeof(CityRoot), typeof(CityEngine), typeof(BlockInputEngine),
			typeof(CoroutineRunner));
		CityScenes.Register();
		GameplayScenes.Register();

		// The overlays take the presses on the screen that they cover, as their scene files' full-screen parts do: the modal
		// dialogs' dark background and the speech's tap to continue.
		Player.RegisterScene(nameof(ModalDialogBackgroundRoot), new[] { typeof(ModalDialogBackgroundRoot) },
			scene => FullScreen(Get<ModalDialogBackgroundRoot>(scene).gameObject));
		Player.RegisterScene(nameof(CharacterSpeechRoot), new[] { typeof(CharacterSpeechRoot) },
			scene => FullScreen(Get<CharacterSpeechRoot>(scene).continueButton.gameObject));
		Player.RegisterScene(nameof(HighlightAreaRoot), new[] { typeof(HighlightAreaRoot) }, BuildHighlightArea);
	}

	// The highlight's button lies over the whole screen, under the four strips that block all but the highlighted rect;
	// the game lays the strips out from the screen's corners: the bottom and left ones from the bottom left, the top one
	// from the top left, the right one from the bottom right.
	static void BuildHighlightArea(Scene scene)
	{
		var root = Get<HighlightAreaRoot>(scene);
		FullScreen(root.continueButton.gameObject);
		root.continueButton.transform.SetSiblingIndex(0);
		var corners = new[] { (root.blockingRect_B, Vector2.zero), (root.blockingRect_L, Vector2.zero),
			(root.blockingRect_T, new Vector2(0f, 1f)), (root.blockingRect_R, new Vector2(1f, 0f)) };
		foreach (var (strip, corner) in corners)
		{
			strip.gameObject.AddComponent<Image>();
			strip.pivot = corner;
			strip.SetParent(Child(root.transform, strip.name + "Corner", new Vector3(corner.x * Screen.width, corner.y * Screen.height, 0f)).transform, false);
		}
	}

	// An Image over the whole screen.
	public static void FullScreen(GameObject go)
	{
		go.AddComponent<Image>();
		var rect = (RectTransform)go.transform;
		rect.pivot = Vector2.zero;
		rect.sizeDelta = new Vector2(Screen.width, Screen.height);
		rect.position = Vector3.zero;
	}

	static void Add(string name, params Type[] roots)
	{
		Player.RegisterScene(name, roots);
	}

	// The first component of this type in the scene, inactive objects included.
	public static T Get<T>(Scene scene) where T : Component
	{
		return scene.GetRootGameObjects().Select(go => go.GetComponentInChildren<T>(true)).First(c => c != null);
	}

	// A new object under parent, at a local position, as a scene file would place it.
	public static GameObject Child(Transform parent, string name, Vector3 localPosition)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		return go;
	}
}
