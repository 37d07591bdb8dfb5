/*
 * Builds asset bundle names from city, scene and level ids. It also holds the serialized list of
 * cities with their backgrounds and level names. ContentService loads ContentListingWrapper from
 * Resources and queries it by city id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    public static class AssetBundleNaming
    {
        /// <summary>
        /// Lower-cases the text and turns spaces into underscores, so "Old Town" becomes
        /// "old_town"; other characters pass through unchanged.
        /// </summary>
        public static string Normalize(string s) 
        {
            return s.ToLower().Replace(" ", "_");
        }
        
        /// <summary>
        /// For city "Old Town" and scene "Main Square" this yields "old_town__scn_main_square". The
        /// dependencies bundle appends "_deps" to that.
        /// </summary>
        public static string SceneAssetBundle(string cityId, string sceneId)
        {
            return Normalize(cityId) + "__scn_" + Normalize(sceneId);
        }
        public static string SceneDependenciesAssetBundle(string cityId, string sceneId)
        {
            return SceneAssetBundle(cityId, sceneId) + "_deps";
        }
        public static string LevelAssetBundle(string cityId, string levelName)
        {
            return Normalize(cityId) + "__lvl_" + Normalize(levelName);
        }
        public static string CityConfigAssetBundle(string cityId)
        {
            return Normalize(cityId) + "__config";
        }
    }

    [System.Serializable]
    public class CityContentListing : ICityContentListing
    {
        public string cityId;
        public string cityBackgroundId;
        public List<string> gameplayBackgroundIds = new List<string>();
        public List<string> levels = new List<string>();

        public string GetCityId()
        {
            return cityId;
        }

        public string GetCityBackground()
        {
            return cityBackgroundId;
        }

        /// <summary>
        /// Returns the stored list itself, so changes made by a caller change this listing.
        /// </summary>
        public List<string> GetGameplayBackgrounds()
        {
            return gameplayBackgroundIds;
        }

        public List<string> GetLevels()
        {
            return levels;
        }
    }

    [System.Serializable]
    public class ContentListing : IContentListing
    {
        public List<CityContentListing> cities = new List<CityContentListing>();

        public List<string> ListCityIds()
        {
            return cities.Select(c => c.GetCityId()).ToList();
        }

        /// <summary>
        /// Returns the first city whose id matches exactly, or null when none does.
        /// </summary>
        public ICityContentListing GetCityContentById(string cityId)
        {
            return cities.Find(c => c.GetCityId() == cityId);
        }
    }

    public class ContentListingWrapper : ScriptableObject
    {
        public ContentListing contentListing;
    }
}
