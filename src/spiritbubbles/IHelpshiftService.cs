/*
 * Opens the FAQ or a conversation view and returns a notification count as an int.
 */
using UnityEngine;
using Alsanor.Signals;
using alsanor.spiritbubbles.foundation;
using HelpshiftDataExport = Helpshift.HelpshiftDataExport;

namespace alsanor.spiritbubbles
{
    public interface IHelpshiftService
    {
        void ShowFAQ();
        void ShowConversation();
        int GetNotificationCount();
    }
}
