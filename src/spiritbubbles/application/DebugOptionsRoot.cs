/*
 * Main debug menu. Its buttons open sub-dialogs for levels, backgrounds, feature flags, A/B tests
 * and screens; they also reset the user, mark a range of levels beaten and award resources. A
 * field edits the coin count, and listed elements are hidden in staging. Level and background
 * picks go through a GenericListRoot modal that runs as a coroutine. The chosen background index
 * is stored in PlayerPrefs and applied when a level is started from the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

#pragma warning disable 618

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// This root contains debug options for easy edit of the game
    /// </summary>
    public class DebugOptionsRoot : ModalSceneRoot
    {
        /// <summary>
        /// PlayerPrefs key for the background override index, read and written only through
        /// CurrentBackgroundsOverride.
        /// </summary>
        private const string PLAYER_PREFS_BACKGROUND_OVERRIDE = "PLAYER_PREFS_BACKGROUND_OVERRIDE";
        
        public Button closeButton;

        public Button showListOfLevelsButton;

        public Button showListOfBackgroundsButton;

        public Button showFeatureFlagsButton;

        public Button showAbTestsButton;

        public Button resetProgressButton;

        public InputField beatLevelsBranchField;

        public InputField beatLevelsFromField;

        public InputField beatLevelsToField;

        /// <summary>
        /// A button's position in this list sets the tier count sent to BeatLevelsCommand: index 0
        /// gives 1 tier and index 2 gives 3.
        /// </summary>
        public List<Button> beatLevelsButtons;

        /// <summary>
        /// A button's position picks the resource type: 1 gives Rare, 2 gives Epic, and any other
        /// gives Common.
        /// </summary>
        public List<Button> resourceCheatsButtons;

        public InputField coinsField;

        public Button showScreensButton;

        /// <summary>
        /// Deactivated in Awake when the current environment is staging.
        /// </summary>
        public RectTransform[] elementsToHideInStaging;

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public ApplicationSignals _applicationSignals { private get; set; }

        [Inject]
        public ContentService _contentService { private get; set; }

        [Inject]
        public UserDataModel _userDataModel { private get; set; }

        private void Awake()
        {
            closeButton.onClick.AddListener(HandleCloseButtonClicked);
            showListOfLevelsButton.onClick.AddListener(HandleShowListOfLevelsButtonClicked);
            showListOfBackgroundsButton.onClick.AddListener(HandleShowListOfBackgroundsButtonClicked);
            showFeatureFlagsButton.onClick.AddListener(HandleShowFeatureFlagsButtonClicked);
            showAbTestsButton.onClick.AddListener(HandleShowAbTestsButtonClicked);
            resetProgressButton.onClick.AddListener(HandleResetProgressButtonClicked);
            showScreensButton.onClick.AddListener(HandleShowScreensButtonClicked);

            foreach (var button in beatLevelsButtons)
            {
                // Each listener captures its own copy, so the handler receives the button that was
                // actually clicked.
                var lambdaButton = button;
                button.onClick.AddListener(() => HandleBeatLevelsButton(lambdaButton));
            }

            foreach (var resourceCheatsButton in resourceCheatsButtons)
            {
                var lambdaButton = resourceCheatsButton;
                resourceCheatsButton.onClick.AddListener(() => HandleGiveResourceButton(lambdaButton));
            }

            // The casts compare the two enum values by their underlying numbers.
            if ((int) SbsEnvironment.CurrentEnvironment == (int) EnvironmentProd.STAGING)
            {
                foreach (var element in elementsToHideInStaging)
                {
                    element.gameObject.SetActive(false);
                }
            }
        }

        private void HandleCloseButtonClicked()
        {
            Dismiss();
        }

        public override void OnPostConstruct()
        {
            // The field shows the current coins, and every change to its text is written into the
            // inventory at once.
            coinsField.text = this._userDataModel.inventory.coins.ToString();
            coinsField.onValueChanged.AddListener(value =>
                                                  {
                                                      var coins = 0;
                                                      // Text that does not parse, such as a half-typed
                                                      // "12a", keeps the current coins instead of setting
                                                      // zero.
                                                      if (!int.TryParse(value, out coins))
                                                      {
                                                          coins = this._userDataModel.inventory.coins;
                                                      }
                                                      this._userDataModel.inventory.coins = coins;
                                                  });
        }

        private void HandleShowListOfLevelsButtonClicked()
        {
            StartCoroutine(ShowListOfLevelsRoutine());
        }

        private IEnumerator ShowListOfLevelsRoutine()
        {
            List<string> listOfLevels = _contentService.GetCurrentCityContent().GetLevels();

            var command = _commandFactory.Get<ShowModalDialogCommand<GenericListRoot, GenericListRoot.UserAction>>();

            Coroutine coroutine = command.ExecuteAsync(root =>
                                                                   {
                                                                       root.Configure(listOfLevels);
                                                                   }
            );

            // Waits until the list dialog is dismissed. UserAction then holds the pick, or a null
            // selectedItem if the dialog was backed out.
            yield return coroutine;

            var selectedItem = command.UserAction.selectedItem;

            if (selectedItem != null)
            {
                var data = new GameplayStartParameters();

                data.levelName = selectedItem;

                // An override of 0 or more picks that background of the list offered above; one that
                // points past the current city's backgrounds, as there, picks none.
                var backgrounds = _contentService.GetCurrentCityContent().GetGameplayBackgrounds();
                if (CurrentBackgroundsOverride >= 0 && CurrentBackgroundsOverride < backgrounds.Count)
                {
                    data.backgroundId = backgrounds[CurrentBackgroundsOverride];
                }

                // Starts gameplay with the chosen level and any background picked above.
                _applicationSignals.loadGameplaySignal.Dispatch(data);
            }
        }

        /// <summary>
        /// Returns the override for the current levels background
        /// Zero based. if -1, it will select no background
        /// </summary>
        public static int CurrentBackgroundsOverride
        {
            // Returns -1 when the key was never set, meaning no override.
            get { return PlayerPrefs.GetInt(PLAYER_PREFS_BACKGROUND_OVERRIDE, -1); }
            private set
            {
                PlayerPrefs.SetInt(PLAYER_PREFS_BACKGROUND_OVERRIDE, value);
                // Writes the prefs to disk at once rather than waiting for the application to
                // quit.
                PlayerPrefs.Save();
            }
        }

        private void HandleShowListOfBackgroundsButtonClicked()
        {
            StartCoroutine(ShowListOfBackgroundsRoutine());
        }

        private IEnumerator ShowListOfBackgroundsRoutine()
        {
            var contentListOfBackgrounds = _contentService.GetCurrentCityContent().GetGameplayBackgrounds();

            // Builds a new list, so inserting "None" and the marker leaves the content's own list
            // unchanged.
            var displayListOfBackgrounds = contentListOfBackgrounds.ConvertAll(s => (string) s.Clone());

            // "None" at row 0 shifts every background down one row, so a display row is the
            // override plus 1.
            displayListOfBackgrounds.Insert(0, "None");

            // For example, override 2 marks row 3 (the third background) as "(Current)", and
            // override -1 marks row 0, "None".
            var currentOverrideIndexInList = CurrentBackgroundsOverride + 1;

            if (currentOverrideIndexInList >= 0 && currentOverrideIndexInList < displayListOfBackgrounds.Count)
            {
                var itemUnchanged = displayListOfBackgrounds[currentOverrideIndexInList];
                displayListOfBackgrounds[currentOverrideIndexInList] = itemUnchanged + " (Current)";
            }

            var command = _commandFactory.Get<ShowModalDialogCommand<GenericListRoot, GenericListRoot.UserAction>>();

            Coroutine coroutine = command.ExecuteAsync(root =>
                                                                   {
                                                                       root.Configure(displayListOfBackgrounds);
                                                                   }
            );

            yield return coroutine;

            var selectedItem = command.UserAction.selectedItem;

            if (selectedItem != null)
            {
                // Searches the same display list that was shown, so a row carrying the "(Current)"
                // suffix still maps back. Picking "None" at row 0 stores -1, and picking row 3
                // stores 2.
                var index = displayListOfBackgrounds.FindIndex(i => i == selectedItem);
                if (index != -1)
                {
                    CurrentBackgroundsOverride = index - 1;
                }
            }
        }

        private void HandleShowFeatureFlagsButtonClicked()
        {
            // Opens the dialog with no configure callback and does not wait for it to close.
            _commandFactory.Get<ShowModalDialogCommand<DebugOptionsFeatureFlagsRoot>>().ExecuteAsync(null);
        }

        private void HandleShowAbTestsButtonClicked()
        {
            _commandFactory.Get<ShowModalDialogCommand<DebugOptionsABTestsRoot>>().ExecuteAsync(null);
        }

        private void HandleResetProgressButtonClicked()
        {
            _commandFactory.Get<ResetUserCommand>().CI_Execute();
        }

        private void HandleBeatLevelsButton(Button sender)
        {
            var currentCity = _userDataModel.progress.currentCity;
            // int.Parse throws if any of the three fields is empty or not a whole number.
            var fixedBranch = int.Parse(beatLevelsBranchField.text);
            var fromLevel = int.Parse(beatLevelsFromField.text);
            var toLevel = int.Parse(beatLevelsToField.text);

            // The clicked button's position plus one: the first button gives 1 tier.
            var tiers = beatLevelsButtons.IndexOf(sender) + 1;
            _commandFactory.Get<BeatLevelsCommand>().CI_Execute(currentCity, fixedBranch, fromLevel, toLevel, tiers);
        }

        /// <summary>
        /// The back button closes the menu the same way as the close button.
        /// </summary>
        protected override bool HandleBackButton()
        {
            HandleCloseButtonClicked();
            return true;
        }

        private void HandleGiveResourceButton(Button sender)
        {
            var type = Resource.Type.Common;

            var index = resourceCheatsButtons.IndexOf(sender);

            switch (index)
            {
                case 1:
                    type = Resource.Type.Rare;
                    break;
                case 2:
                    type = Resource.Type.Epic;
                    break;
            }

            // Each click awards 100 of the chosen type through AwardGatheredResourcesCommand.
            var resource = new Resource(type, 100);

            var resources = new ResourceCollection();

            resources.AddResource(resource);

            _commandFactory.Get<gameplay.AwardGatheredResourcesCommand>().Execute(resources);
        }

        private void HandleShowScreensButtonClicked()
        {
            _commandFactory.Get<ShowModalDialogCommand<DebugListOfScreensRoot>>().ExecuteAsync(null);
        }
    }
}
