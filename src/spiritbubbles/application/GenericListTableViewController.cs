/*
 * Data source for a Tacticsoft TableView of strings. It reports the row count and a fixed row
 * height taken from the cell prefab. It reuses or creates cells and labels them, with 1-based
 * numbers when numbering is on. Button presses from every cell are forwarded through one signal.
 */
using System.Collections.Generic;
using Tacticsoft;
using UnityEngine;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.application
{
    public class GenericListTableViewController : MonoBehaviour, ITableViewDataSource
    {
        public TableView tableView;
        public GenericListTableViewCell cellPrefab;
        private bool _isShowingIndices;
        public Signal<string, int> buttonPressedSignal = new Signal<string, int>();

        private List<string> _itemNames = new List<string>();

        private void Awake()
        {
            tableView.dataSource = this;
        }

        public void ShowItems(List<string> itemNames, bool isInitialCall, bool isShowingIndices)
        {
            _itemNames = itemNames;
            _isShowingIndices = isShowingIndices;

            // Later calls make the table reload and ask this data source for the new rows; the
            // initial call only stores them.
            if (!isInitialCall)
            {
                tableView.ReloadData();
            }
        }

        public int GetNumberOfRowsForTableView(TableView tableView)
        {
            return _itemNames.Count;
        }

        public float GetHeightForRowInTableView(TableView tableView, int row)
        {
            // Every row has the prefab's height, whatever its text.
            return (cellPrefab.transform as RectTransform).rect.height;
        }

        public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
        {
            var cell = tableView.GetReusableCell(cellPrefab.reuseIdentifier) as GenericListTableViewCell;
            // The listener is added only when a cell is created, so a reused cell keeps its single
            // subscription.
            if (cell == null)
            {
                cell = Instantiate(cellPrefab);
                cell.buttonPressedSignal.AddListener(HandleCellButtonPressed);
            }

            // With numbering on, row 0 reads "1 - name", while itemName keeps the bare name.
            var prefix = _isShowingIndices ? (row + 1) + " - " : string.Empty;
            cell.label.text = prefix + _itemNames[row];
            cell.itemName = _itemNames[row];
            cell.itemIndex = row;
            return cell;
        }

        private void HandleCellButtonPressed(string itemName, int itemIndex)
        {
            buttonPressedSignal.Dispatch(itemName, itemIndex);
        }
    }
}
