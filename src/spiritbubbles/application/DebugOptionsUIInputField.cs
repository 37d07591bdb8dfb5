using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// This script will create a listener that updates a property in DebugOptions object with the current value of the input field:
    /// - On Awake, the input field text is set to the value of the property, automatically creating the property if it doesn't exist.
    /// - When the edit is concluded (OnEndEdit), will set the property in DebugOptions with the value of the input field.
    /// </summary>
    public class DebugOptionsUIInputField : MonoBehaviour
    {
        private InputField inputField;

        // Name of the DebugOptions property related to this UI element (can be something non-existent, as it will be created automatically).
        public string propertyName;

        /// <summary>
        /// The property is ensured before the read below, so Get has a value to return for a
        /// property name seen for the first time.
        /// </summary>
        private void Awake()
        {
            inputField = GetComponent<InputField>();

            DebugOptions.EnsureHas(propertyName);

            // The value is written back only when editing ends, not on every keystroke.
            inputField.onEndEdit.AddListener((value) =>
                                             {
                                                 DebugOptions.Set(propertyName, value);
                                             }
            );

            // Setting text here runs after the listener is added. This does not write back,
            // because the listener is on onEndEdit, not onValueChanged.
            inputField.text = DebugOptions.Get<string>(propertyName);
        }
    }
}
