/*
 * Scene root for the forced-update screen. It survives scene loads and hides the loading overlay
 * at once. Its button opens the update URL for the current environment and plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles
{
    public class ForceUpdateRoot : SceneRoot
    {
        public Button updateButton;

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            LoadingRoot.ForceHide();
        }

        private void Start()
        {
            updateButton.onClick.AddListener(HandleUpdateButton);
        }

        private void HandleUpdateButton()
        {
            Application.OpenURL(SbsEnvironment.CurrentUpdateURL);
            AudioEngine.Instance.PlaySFX(Sounds.UI.BIG_BUTTON_CLICK, false, 0, 1f, 1f);
        }
    }
}
