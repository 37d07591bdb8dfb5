/*
 * A settings dialog on the city map with music and sound toggles, user id and build version
 * labels, Helpshift FAQ and conversation buttons, and a language picker. OnPostConstruct wires all
 * the controls and fills the labels. The Helpshift and language panels are hidden when their
 * feature flags are off. Choosing a language opens a generic list dialog through a command, waits
 * for it in a coroutine, and applies the picked language as the preferred one.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city {
    public class MapSettingsDialogRoot : AnimatedUnfoldingModalSceneRoot {
        [Inject]
        public IAudioEngine _audioEngine { private get; set; }

        [Inject]
        public IHelpshiftService _helpshiftService { private get; set; }

        [Inject]
        public foundation.CommandFactory _commandFactory { private get; set; }

        public Button dismissButton;

        public Toggle musicToggle;

        public Toggle sfxToggle;

        public TextMeshProUGUI versionLabel;

        public TextMeshProUGUI userIdLabel;

        public RectTransform helpshiftPanel;

        public Button helpshiftFaqButton;

        public Button helpshiftHelpButton;

        public RectTransform languagePanel;

        public Button languageButton;

        public Text languageButtonLabel;

        public override void OnPostConstruct()
        {
            dismissButton.onClick.AddListener(HandleDismissButton);
            // The listeners are attached before the toggles are set from the audio engine. A
            // Toggle whose isOn value changes invokes onValueChanged, so this initial sync can
            // also call the engine's toggle methods with its own current state.
            musicToggle.onValueChanged.AddListener(HandleToggleMusic);
            sfxToggle.onValueChanged.AddListener(HandleToggleSFX);
            musicToggle.isOn = _audioEngine.IsMusicOn();
            sfxToggle.isOn = _audioEngine.IsSfxOn();
            SetupInfoLabels();
            SetupHelpshift();
            SetupLocalization();
        }

        private void HandleDismissButton()
        {
            Dismiss();
        }

        private void HandleToggleMusic(bool value)
        {
            _audioEngine.ToggleMusicVolume(value, 0f);
        }

        private void HandleToggleSFX(bool value)
        {
            _audioEngine.ToggleSfxVolume(value, 0f);
        }

        private void SetupInfoLabels()
        {
            // The user id is read from the current authentication context each time the dialog is
            // built.
            userIdLabel.text = string.Format("User ID: {0}", Alsanor.Services.SBS.Authentication.GetUserContext().user_id);
            versionLabel.text = string.Format("Version: {0}", Versioning.BuildInfo.AsPlayerInfoString());
        }

        private void SetupHelpshift()
        {
            // The listeners are added even when the flag hides the panel; hidden buttons simply
            // can't be pressed.
            helpshiftFaqButton.onClick.AddListener(HelpshiftFAQButtonPressed);
            helpshiftHelpButton.onClick.AddListener(HelpshiftHelpButtonPressed);
            if (!FeatureFlagsContainer.Instance.helpshift)
            {
                helpshiftPanel.gameObject.SetActive(false);
            }
        }

        private void HelpshiftFAQButtonPressed()
        {
            _helpshiftService.ShowFAQ();
        }

        private void HelpshiftHelpButtonPressed()
        {
            _helpshiftService.ShowConversation();
        }

        private void SetupLocalization()
        {
            languageButton.onClick.AddListener(LanguageButtonPressed);
            // With the flag off, the whole panel is hidden and the button label is never filled.
            if (!FeatureFlagsContainer.Instance.languageSwitch)
            {
                languagePanel.gameObject.SetActive(false);
            }
            else
            {
                UpdateLanguageButton();
            }
        }

        private void UpdateLanguageButton()
        {
            // The label shows "Language:" on one line and the full name of the current language on
            // the next.
            languageButtonLabel.text = "Language:\n" + LocalizationConstants.LanguageKeyToFullName(LocalizationService.GetCurrentLanguage());
        }

        private void LanguageButtonPressed()
        {
            // This runs as a coroutine so the dialog can wait for the list dialog's result before
            // applying a language.
            StartCoroutine(ShowLanguageSelector());
        }

        private IEnumerator ShowLanguageSelector()
        {
            application.ShowModalDialogCommand<application.GenericListRoot, application.GenericListRoot.UserAction> command = _commandFactory.Get<application.ShowModalDialogCommand<application.GenericListRoot, application.GenericListRoot.UserAction>>();
            // The configure callback fills the list dialog before it is shown.
            yield return command.ExecuteAsync(delegate(application.GenericListRoot root)
                {
                    // The items are built from supportedLanguages in order, so a selected index
                    // maps straight back into that same list below.
                    var data = LocalizationConstants.supportedLanguages.ConvertAll<string>(delegate(LocalizationConstants.Language language)
                                                                                           {
                                                                                               return LocalizationConstants.LanguageKeyToFullName(language);
                                                                                           });
                    root.Configure(data);
                });
            // An index of -1 means nothing was chosen, and the language is left unchanged.
            int selectedItemIndex = command.UserAction.selectedItemIndex;
            if (selectedItemIndex != -1)
            {
                LocalizationConstants.Language selectedLanguage = LocalizationConstants.supportedLanguages[selectedItemIndex];
                // Sets the preferred language, then refreshes the button so it shows the new name.
                LocalizationService.Instance.PreferredLanguage = selectedLanguage;
                UpdateLanguageButton();
            }
        }
    }
}
