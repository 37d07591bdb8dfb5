/*
 * Keeps a small JSON record in PlayerPrefs, holding a safe-mode-after-error flag. The record is
 * loaded on first access and written back only when Save is called.
 */
using UnityEngine;
using Alsanor.LitJSON;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class LocalHistorySerialized
    {
        public bool isInSafeModeAfterError;
    }

    public class LocalHistory
    {
        private const string PLAYER_PREFS_LOCAL_HISTORY = "PLAYER_PREFS_LOCAL_HISTORY";
        private static LocalHistorySerialized _instance;

        public static LocalHistorySerialized Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = JsonMapper.ToObject<LocalHistorySerialized>(PlayerPrefs.GetString(PLAYER_PREFS_LOCAL_HISTORY));

                    // If parsing gives no object, a fresh record with default values is used.
                    if (_instance == null)
                    {
                        _instance = new LocalHistorySerialized();
                    }
                }

                return _instance;
            }
        }

        public static void Save()
        {
            // Changes to Instance stay in memory until Save serializes them and flushes
            // PlayerPrefs to disk.
            PlayerPrefs.SetString(PLAYER_PREFS_LOCAL_HISTORY, JsonMapper.ToJson(Instance));
            PlayerPrefs.Save();
        }
    }
}
