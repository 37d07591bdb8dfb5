/*
 * Setup and LoadCityScene return Coroutines to yield on, LoadLevelConfig returns an
 * IAssetLoadOperation for a LevelConfig, and GetCityConfig returns the city config directly.
 */
using System;
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay.config;
using Object = UnityEngine.Object;

namespace alsanor.spiritbubbles.application
{
    public interface IContentLoader
    {
        Coroutine LoadCityScene(string sceneId);
        IAssetLoadOperation<LevelConfig> LoadLevelConfig(string levelName);
        CityConfig GetCityConfig();
        Coroutine Setup();
    }
}
