/*
 * Shows the loaded app version followed by the lowercased environment name in a UI label, as
 * "1.2.3-" plus that name; in environments ordered at or after alpha, the whole panel object is
 * destroyed instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Versioning {
    public class PanelVersionNumber : MonoBehaviour {

        [SerializeField]
        Text labelVersionNumber;
        
        void Start()
        {
            Version appVersion = Version.Load();

            // The comparison uses the enum's declared order, so every environment declared before
            // alpha gets the label.
            if (SbsEnvironment.CurrentEnvironment < SbsEnvironment.Environment.alpha)
                labelVersionNumber.text = string.Format("{0}-{1}", appVersion.ToString(), SbsEnvironment.CurrentEnvironment.ToString().ToLower());
            else {
                Destroy(gameObject);
            }
        }
    }
}
