/*
 * Wraps the Helpshift SDK. Start installs the SDK and begins polling for the notification count
 * every 31 seconds, and the count is polled again when the app resumes. The value passed to
 * didReceiveNotificationCount is stored and returned by GetNotificationCount. Before the FAQ or a
 * conversation opens, the user identifier is set from the SBS user context and metadata with an
 * empty tag list is sent.
 */
using System.Collections;
using System.Collections.Generic;
using Helpshift;
using UnityEngine;
using static Alsanor.Services.SBS;

namespace alsanor.spiritbubbles
{
    public class HelpshiftService : MonoBehaviour, IHelpshiftService
    {
        private const float UPDATE_INTERVAL = 31;

        private int _notificationCount;

        public void ShowFAQ()
        {
            // Metadata and user id are refreshed on each open, so they follow the current SBS
            // user.
            UpdateMetaData();
            HelpshiftSdk.getInstance().showFAQs();
        }

        public void ShowConversation()
        {
            UpdateMetaData();
            HelpshiftSdk.getInstance().showConversation();
        }

        public int GetNotificationCount()
        {
            return _notificationCount;
        }

        private void UpdateMetaData()
        {
            var helpshift = HelpshiftSdk.getInstance();
            helpshift.setUserIdentifier(Authentication.GetUserContext().user_id);

            var customMetaData = new Dictionary<string, object>();
            var tagList = new List<string>();

            customMetaData.Add("hs-tags", tagList.ToArray());
            helpshift.updateMetaData(customMetaData);
        }

        private void Start()
        {
            HelpshiftSdk.getInstance().install();

            StartCoroutine(UpdateRoutine());
        }

        private void OnApplicationPause(bool isPause)
        {
            if (!isPause)
            {
                HelpshiftSdk.getInstance().getNotificationCount(true);
            }
        }

        public void didReceiveNotificationCount(string count)
        {
            // int.Parse throws if the count string is not a whole number.
            _notificationCount = int.Parse(count);
        }

        /// <summary>
        /// Runs for as long as this component's coroutines run, requesting the count once per pass.
        /// </summary>
        private IEnumerator UpdateRoutine()
        {
            while (true)
            {
                HelpshiftSdk.getInstance().getNotificationCount(true);
                // A realtime wait, so the interval is unaffected by Time.timeScale.
                yield return new WaitForSecondsRealtime(UPDATE_INTERVAL);
            }
        }
    }
}
