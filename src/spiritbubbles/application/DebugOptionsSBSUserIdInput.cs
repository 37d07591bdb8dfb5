using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Alsanor.Services.SBS;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Utility script that shows the current SBS user id in the attached input field.
    /// </summary>
    public class DebugOptionsSBSUserIdInput : MonoBehaviour
    {
        /// <summary>
        /// Fills the attached InputField with the SBS user id once, on Start. It does not update
        /// later.
        /// </summary>
        private void Start()
        {
            GetComponent<InputField>().text = string.Format("{0}", Authentication.GetUserContext().user_id);
        }
    }
}
