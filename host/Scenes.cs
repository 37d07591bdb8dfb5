using System;
using System.Linq;
using alsanor.spiritbubbles;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.audio;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;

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
