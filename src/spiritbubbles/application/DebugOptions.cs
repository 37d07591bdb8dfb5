/*
 * Stores debug settings as one JSON string in PlayerPrefs and reads them by field name.
 * DebugOptions lazily loads a single shared DebugOptionsSerialized from that key and reads and
 * writes its public fields by reflection. Set and SetFeatureFlagOverride write the whole object
 * back. Feature flags are overridden through two parallel FeatureFlagsConfig objects, one for
 * forced enable and one for forced disable.
 */
using System.Reflection;
using UnityEngine;
using Alsanor.LitJSON;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class DebugOptionsSerialized
    {
        public bool deterministicColorGroups;
        public bool showColorGroups;
        public string debugDeviceIdentifier;
        public bool skipLevelIntro;
        public bool skipMetagameTutorials;
        public bool dontUseLives;
        public bool infiniteShots;
        public bool forceBundledConfigs;
        public string abTestGroups = string.Empty;
        /// <summary>
        /// The same field name in these two objects forms a three-way override, read by
        /// GetFeatureFlagOverride.
        /// </summary>
        public FeatureFlagsConfig featureFlagsOverrideEnable = new FeatureFlagsConfig();
        public FeatureFlagsConfig featureFlagsOverrideDisable = new FeatureFlagsConfig();
    }

    public class DebugOptions
    {
        const string PLAYER_PREFS_KEY = "SPIRIT_BUBBLES_DEBUG_OPTIONS";

        static DebugOptionsSerialized _instance;

        public static DebugOptionsSerialized Instance
        {
            get
            {
                if (_instance == null)
                {
                    // If mapping yields null, a default object is used. Later calls return the
                    // cached object without reading PlayerPrefs again.
                    _instance = JsonMapper.ToObject<DebugOptionsSerialized>(PlayerPrefs.GetString(PLAYER_PREFS_KEY));
                    if (_instance == null)
                        _instance = new DebugOptionsSerialized();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Validates if the string matches one of the fields in DebugOptionsSerialized
        /// </summary>
        /// <param name="key"></param>
        public static void EnsureHas(string key)
        {
            var fieldInfo = typeof(DebugOptionsSerialized).GetField(key);
            if (null == fieldInfo)
            {
                throw new UnityException("DebugOptions has no field " + key);
            }
        }

        public static T Get<T>(string key)
        {
            // The key must name a public instance field whose value casts to T. An unknown key
            // makes GetField return null, so the call fails; EnsureHas can check a key beforehand.
            return (T) typeof(DebugOptionsSerialized).GetField(key).GetValue(Instance);
        }

        public static void Set<T>(string key, T value)
        {
            typeof(DebugOptionsSerialized).GetField(key).SetValue(Instance, value);
            Save();
        }

        public static FeatureFlagOverrideValue GetFeatureFlagOverride(string key)
        {
            var fi = typeof(FeatureFlagsConfig).GetField(key);
            bool fEnabled = (bool) fi.GetValue(Instance.featureFlagsOverrideEnable);
            bool fDisabled = (bool) fi.GetValue(Instance.featureFlagsOverrideDisable);
            // Disable wins when both flags are set, so a flag with its disable entry set never
            // reports ForceEnabled.
            if (fDisabled)
                return FeatureFlagOverrideValue.ForceDisabled;
            
            if (fEnabled)
                return FeatureFlagOverrideValue.ForceEnabled;
            
            return FeatureFlagOverrideValue.NoChange;
        }

        public static void SetFeatureFlagOverride(string key, FeatureFlagOverrideValue value)
        {
            var fieldInfo = typeof(FeatureFlagsConfig).GetField(key);
            // Both objects are written on each call, so at most one of the pair is true, and
            // NoChange clears both.
            fieldInfo.SetValue(Instance.featureFlagsOverrideEnable, value == FeatureFlagOverrideValue.ForceEnabled);
            fieldInfo.SetValue(Instance.featureFlagsOverrideDisable, value == FeatureFlagOverrideValue.ForceDisabled);
            Save();
        }
        
        static void Save()
        {
            // This serializes _instance directly. Set and SetFeatureFlagOverride both go through
            // Instance before calling Save, so it is loaded by then.
            PlayerPrefs.SetString(PLAYER_PREFS_KEY, JsonMapper.ToJson(_instance));
        }
    }
}
