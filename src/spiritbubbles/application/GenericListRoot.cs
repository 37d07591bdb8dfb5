/*
 * Modal list picker. It shows a list of strings and narrows it by search text when editing ends or
 * when the search is cleared. It dismisses with a UserAction holding the picked item and its
 * index, or an empty UserAction when backed out. Configure supplies the items and redraws the
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class GenericListRoot : ModalSceneRoot<GenericListRoot.UserAction>
    {
        public GenericListView listView;

        public InputField searchInputField;

        public Button searchClearButton;

        public Button backButton;

        /// <summary>
        /// Starts empty, so OnPostConstruct can show the list even before Configure has supplied
        /// items.
        /// </summary>
        private List<string> _allItems = new List<string>();

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public override void OnPostConstruct()
        {
            // Passing true makes the controller store the items without asking the table to
            // reload.
            listView.ShowItems(GetFilteredItems(string.Empty), true);
            listView.itemPressedSignal.AddListener(HandleItemSelected);
            backButton.onClick.AddListener(HandleBackButtonPressed);
            searchClearButton.onClick.AddListener(HandleSearchClearButtonPressed);
            searchInputField.onEndEdit.AddListener(HandleSearchInputFieldEndEdit);
        }

        public void Configure(List<string> allItems)
        {
            _allItems = allItems;
            listView.ShowItems(GetFilteredItems(string.Empty), false);
        }

        private void HandleBackButtonPressed()
        {
            HandleBackButton();
        }

        protected override bool HandleBackButton()
        {
            // An empty UserAction has a null selectedItem and index -1, which callers treat as no
            // pick.
            Dismiss(new UserAction());

            return true;
        }

        private void HandleItemSelected(string itemName, int itemIndex)
        {
            var action = new UserAction();

            action.selectedItem = itemName;
            // The index is the row within the filtered list on screen, not within the full list.
            // For example, searching "b" over [a, b, ab] shows [b, ab], and picking ab gives index
            // 1.
            action.selectedItemIndex = itemIndex;
            
            Dismiss(action);
        }

        private void HandleSearchClearButtonPressed()
        {
            searchInputField.text = string.Empty;
            listView.ShowItems(GetFilteredItems(string.Empty), false);
        }

        private void HandleSearchInputFieldEndEdit(string inputText)
        {
            listView.ShowItems(GetFilteredItems(inputText), false);
        }

        private List<string> GetFilteredItems(string filterText)
        {
            // FindAll returns a new list, so filtering never changes _allItems.
            return _allItems.FindAll(l => StringExtensions.Contains(l, filterText, false));
        }

        public class UserAction
        {
            public string selectedItem;
            /// <summary>
            /// -1 means nothing was picked.
            /// </summary>
            public int selectedItemIndex = -1;
        }
    }
}
