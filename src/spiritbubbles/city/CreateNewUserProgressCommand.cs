/*
 * Replaces user progress with an empty UserProgress. It also counts in PlayerPrefs how often this
 * has happened on the device and logs a warning whenever it is not the first time.
 */
using UnityEngine;
using System.Diagnostics;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class CreateNewUserProgressCommand : BaseCommand
    {
        private const string WAS_EVER_CREATED_KEY = "PLAYER_PREFS_DEBUG_WAS_PROGRESS_EVER_CREATED";

        [Inject]
        public UserDataModel _userDataModel { private get; set; }


        public void Execute()
        {
            _userDataModel.progress = new UserProgress();
            LogIfWasEverAlreadyCreated();
        }

        private void LogIfWasEverAlreadyCreated()
        {
            // The counter is 0 when the key is absent. Any value above 0 means progress was
            // already created before on this device.
            int count = PlayerPrefs.GetInt(WAS_EVER_CREATED_KEY, 0);

            if (count > 0)
            {
                SBDebug.LogWarning("Creating new UserProgress again.", "Counter: " + count);
            }

            count++;
            PlayerPrefs.SetInt(WAS_EVER_CREATED_KEY, count);
            // Writes the counter to disk right away instead of waiting for the application to
            // quit.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Calls to this method are compiled away unless SPIRIT_BUBBLES_CI is defined at the call
        /// site. It clears the counter so the next creation does not warn.
        /// </summary>
        [Conditional("SPIRIT_BUBBLES_CI")]
        public static void CI_ResetWasEverCreatedFlag()
        {
            PlayerPrefs.DeleteKey(WAS_EVER_CREATED_KEY);
            PlayerPrefs.Save();
        }
    }
}
