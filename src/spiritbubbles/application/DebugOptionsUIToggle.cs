using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// This script will create a listener that updates a property in DebugOptions object with the current value of the toggle:
    /// - On Awake, the toggle is set to the value of the property, automatically creating the property if it doesn't exist.
    /// - When the value is changed, will set the property in DebugOptions with the same value.
    /// You can use this as a UI Toggle's OnChangeValue in places where you can't subscribe to code.
    /// </summary>
    public class DebugOptionsUIToggle : MonoBehaviour
    {
        private Toggle toggle;

        // Name of the DebugOptions property related to this UI element (can be something non-existent, as it will be created automatically).
        public string propertyName;

        /// <summary>
        /// The property is ensured before the read, so a new property name reads back as its
        /// default value.
        /// </summary>
        private void Awake()
        {
            toggle = GetComponent<Toggle>();

            DebugOptions.EnsureHas(propertyName);

            toggle.onValueChanged.AddListener((value) =>
                                              {
                                                  DebugOptions.Set(propertyName, value);
                                              }
            );

            // The listener is added before this line, so setting isOn here fires onValueChanged
            // and writes the stored value back unchanged.
            toggle.isOn = DebugOptions.Get<bool>(propertyName);
        }
    }
}
