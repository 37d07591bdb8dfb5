/*
 * Fills the Text on the same GameObject with the build info string on Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Versioning;

namespace alsanor.spiritbubbles.application
{
    public class DebugOptionsBuildInfoLabel : MonoBehaviour
    {
        void Start()
        {
            GetComponent<Text>().text = BuildInfo.AsInfoString();
        }
    }
}
