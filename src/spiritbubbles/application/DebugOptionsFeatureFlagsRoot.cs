/*
 * Debug dialog that uses reflection to build one override row per public field of
 * FeatureFlagsConfig, and closes on its dismiss button.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class DebugOptionsFeatureFlagsRoot : ModalSceneRoot
    {
        public Button dismissButton;

        public RectTransform content;

        public DebugOptionsFeatureFlagsToggle togglePrefab;

        private void Start()
        {
            dismissButton.onClick.AddListener(HandleDismissButtonPressed);

            // GetFields returns public fields only. Each field name becomes both the row label and
            // the key the row uses for its override.
            var fields = typeof(FeatureFlagsConfig).GetFields();
            foreach (var field in fields)
            {
                var toggle = Instantiate(togglePrefab);
                toggle.transform.SetParent(content);
                toggle.transform.localScale = Vector3.one;
                toggle.SetupWithFlagKey(field.Name);
            }

            // The template sits in the content and is cloned above, so it is hidden afterwards and
            // only the cloned rows remain visible.
            togglePrefab.gameObject.SetActive(false);
        }

        private void HandleDismissButtonPressed()
        {
            Dismiss();
        }
    }
}
