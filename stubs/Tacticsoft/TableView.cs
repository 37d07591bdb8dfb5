// Stand-in for Tacticsoft's TableView: a list that asks its data source for rows and lays the cells out under itself, top
// down, reusing the cells of the previous load.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tacticsoft
{
	public interface ITableViewDataSource
	{
		int GetNumberOfRowsForTableView(TableView tableView);
		float GetHeightForRowInTableView(TableView tableView, int row);
		TableViewCell GetCellForRowInTableView(TableView tableView, int row);
	}

	public class TableViewCell : MonoBehaviour
	{
		public virtual string reuseIdentifier
		{
			get { return GetType().Name; }
		}
	}

	public class TableView : MonoBehaviour
	{
		[NonSerialized] ITableViewDataSource m_DataSource;
		[NonSerialized] bool m_RequiresReload;
		[NonSerialized] readonly List<TableViewCell> m_VisibleCells = new List<TableViewCell>();
		[NonSerialized] readonly List<TableViewCell> m_ReusableCells = new List<TableViewCell>();
		[NonSerialized] Transform m_ReusableContainer;

		// Setting the data source loads the rows in the next Update.
		public ITableViewDataSource dataSource
		{
			get { return m_DataSource; }
			set
			{
				m_DataSource = value;
				m_RequiresReload = true;
			}
		}

		void Update()
		{
			if (m_RequiresReload)
				ReloadData();
		}

		public void ReloadData()
		{
			m_RequiresReload = false;
			if (m_DataSource == null)
				return;
			foreach (var cell in m_VisibleCells)
				if (cell != null)
				{
					cell.transform.SetParent(ReusableContainer(), false);
					m_ReusableCells.Add(cell);
				}
			m_VisibleCells.Clear();
			var table = (RectTransform)transform;
			float top = table.rect.yMax;
			int rows = m_DataSource.GetNumberOfRowsForTableView(this);
			for (int row = 0; row < rows; row++)
			{
				float height = m_DataSource.GetHeightForRowInTableView(this, row);
				var cell = m_DataSource.GetCellForRowInTableView(this, row);
				var rect = (RectTransform)cell.transform;
				rect.SetParent(transform, false);
				rect.sizeDelta = new Vector2(table.sizeDelta.x, height);
				rect.anchoredPosition = new Vector2(0f, top - (1f - rect.pivot.y) * height);
				top -= height;
				m_VisibleCells.Add(cell);
			}
		}

		// A cell of the previous load with that identifier, or null.
		public TableViewCell GetReusableCell(string reuseIdentifier)
		{
			m_ReusableCells.RemoveAll(c => c == null);
			var cell = m_ReusableCells.Find(c => c.reuseIdentifier == reuseIdentifier);
			if (cell != null)
				m_ReusableCells.Remove(cell);
			return cell;
		}

		Transform ReusableContainer()
		{
			if (m_ReusableContainer == null)
			{
				var go = new GameObject("ReusableCells");
				go.SetActive(false);
				m_ReusableContainer = go.transform;
				m_ReusableContainer.SetParent(transform, false);
			}
			return m_ReusableContainer;
		}
	}
}
