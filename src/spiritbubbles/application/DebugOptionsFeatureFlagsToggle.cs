/*
 * One debug row for a single feature flag. Two toggles store a per-key override in DebugOptions as
 * force-enabled, force-disabled or no change. Both toggles start from the stored override, and
 * every change writes the combined state back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
    public class DebugOptionsFeatureFlagsToggle : MonoBehaviour
    {
        public Toggle toggleForceEnabled;

        public Toggle toggleForceDisabled;

        public Text label;

        public void SetupWithFlagKey(string key)
        {
            label.text = key;

            // Listeners are added only after these initial values are set, so loading the state
            // does not write it back.
            toggleForceEnabled.isOn = DebugOptions.GetFeatureFlagOverride(key) == FeatureFlagOverrideValue.ForceEnabled;
            
            toggleForceDisabled.isOn =
                DebugOptions.GetFeatureFlagOverride(key) == FeatureFlagOverrideValue.ForceDisabled;

            toggleForceEnabled.onValueChanged.AddListener(val =>
                                                          {
                                                              // Turning enable on gives ForceEnabled and turning
                                                              // it off gives NoChange, unless disable is on; then
                                                              // ForceDisabled is stored either way.
                                                              var value = val
                                                                          ? FeatureFlagOverrideValue.ForceEnabled
                                                                          : FeatureFlagOverrideValue.NoChange;

                                                              if (toggleForceDisabled.isOn)
                                                              {
                                                                  value = FeatureFlagOverrideValue.ForceDisabled;
                                                              }

                                                              DebugOptions.SetFeatureFlagOverride(key, value);
                                                          }
            );

            toggleForceDisabled.onValueChanged.AddListener(val =>
                                                           {
                                                               // The mirror of the handler above. While enable is
                                                               // on, any change here stores ForceEnabled, so with
                                                               // both toggles on the stored value follows the
                                                               // toggle that was not just changed.
                                                               var value = val
                                                                           ? FeatureFlagOverrideValue.ForceDisabled
                                                                           : FeatureFlagOverrideValue.NoChange;

                                                               if (toggleForceEnabled.isOn)
                                                               {
                                                                   value = FeatureFlagOverrideValue.ForceEnabled;
                                                               }

                                                               DebugOptions.SetFeatureFlagOverride(key, value);
                                                           }
            );
        }
    }
}
