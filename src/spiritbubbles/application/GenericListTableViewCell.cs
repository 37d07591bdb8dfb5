/*
 * Table row whose button dispatches the row's item name and index. The controller refills the
 * label, name and index each time the cell is handed out.
 */
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.application
{
    public class GenericListTableViewCell : TableViewCell
    {
        public Button startButton;
        public Text label;
        public string itemName;
        public int itemIndex;
        public Signal<string, int> buttonPressedSignal = new Signal<string, int>();

        private void Awake()
        {
            startButton.onClick.AddListener(HandleButtonPressed);
        }

        private void HandleButtonPressed()
        {
            buttonPressedSignal.Dispatch(itemName, itemIndex);
        }
    }
}
