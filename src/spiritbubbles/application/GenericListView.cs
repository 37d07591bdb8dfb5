/*
 * Thin wrapper that passes item lists to the table controller with numbering off. It re-dispatches
 * the controller's button presses as itemPressedSignal, listening only while enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.application
{
    public class GenericListView : MonoBehaviour
    {
        public GenericListTableViewController tableViewController;

        public readonly Signal<string, int> itemPressedSignal = new Signal<string, int>();

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps one listener at a time, and
        /// presses are not forwarded while disabled.
        /// </summary>
        private void OnEnable()
        {
            tableViewController.buttonPressedSignal.AddListener(HandleButtonPressed);
        }

        private void OnDisable()
        {
            tableViewController.buttonPressedSignal.RemoveListener(HandleButtonPressed);
        }

        public void ShowItems(List<string> itemNames, bool isInitialCall)
        {
            tableViewController.ShowItems(itemNames, isInitialCall, false);
        }

        public void HandleButtonPressed(string itemName, int itemIndex)
        {
            itemPressedSignal.Dispatch(itemName, itemIndex);
        }
    }
}
