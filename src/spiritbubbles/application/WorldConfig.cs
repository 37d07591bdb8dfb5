/*
 * Holds the world's cities keyed by string. Lookups use each city's cityIndex or cityId field, not
 * the dictionary key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class WorldCityConfig
    {
        public int cityIndex;
        public string cityId;
        public string cityName;
        public bool ciOnly;
    }

    [System.Serializable]
    public class WorldConfig : IConfig
    {
        public Dictionary<string, WorldCityConfig> cities = new Dictionary<string, WorldCityConfig>();

        /// <summary>
        /// Returns every city's index in ascending order and keeps duplicates, so indices 2, 0, 1
        /// give 0, 1, 2.
        /// </summary>
        public List<int> GetCityIndices()
        {
            var list = new List<WorldCityConfig>(cities.Values);
            var cityIndices = list.ConvertAll((c) => c.cityIndex);
            cityIndices.Sort();
            return cityIndices;
        }

        public WorldCityConfig GetWorldCityConfigByIndex(int index)
        {
            // A linear scan over the values. With duplicate indices, which city is returned
            // depends on the dictionary's enumeration order. A miss logs an error and returns
            // null.
            foreach(var kvp in cities)
            {
                if(kvp.Value.cityIndex == index)
                {
                    return kvp.Value;
                }
            }

            SBDebug.LogError("GetWorldCityConfigByIndex not found", "cityIndex: " + index);
            return null;
        }

        public WorldCityConfig GetWorldCityConfigById(string cityId)
        {
            foreach(var kvp in cities)
            {
                // Compares the cityId field, which need not equal the dictionary key.
                if(kvp.Value.cityId == cityId)
                {
                    return kvp.Value;
                }
            }

            SBDebug.LogError("GetWorldCityConfigById not found", "cityId: " + cityId);
            return null;
        }
    }
}
