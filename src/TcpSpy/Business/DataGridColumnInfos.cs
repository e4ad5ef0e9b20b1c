using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Daldevel.TcpSpy.Business
{
	/// <summary>
	/// The saved layout of one grid's columns, kept in Options.config. Columns are matched by
	/// Name; a column with no saved entry keeps the settings it was built with.
	/// </summary>
	public class DataGridColumnInfos
	{
		private List<DataGridColumnInfo> fColumns = new List<DataGridColumnInfo>();

		private DataGridColumnInfo Find(string aName)
		{
			foreach (DataGridColumnInfo lInfo in this.fColumns)
			{
				if (lInfo.Name == aName)
				{
					return lInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Replaces the grid's columns with aColumns, so calling it again never duplicates them,
		/// and applies the saved width, visibility and display order. The display order is set
		/// by adding the columns in that order (a stable sort on the saved index; a column with no
		/// saved entry keeps its own place), because Mono's DisplayIndex setter does not shift the
		/// other columns as .NET does.
		/// </summary>
		public void LoadToGrid(DataGridView aDataGridView, DataGridViewColumn[] aColumns)
		{
			List<DataGridViewColumn> lColumns = new List<DataGridViewColumn>();
			List<int> lIndexes = new List<int>();
			for (int i = 0; i < aColumns.Length; i++)
			{
				DataGridColumnInfo lInfo = this.Find(aColumns[i].Name);
				int lIndex = lInfo != null ? lInfo.DisplayIndex : i;
				// Inserted after the columns of the same index, so the sort is stable.
				int lPosition = lIndexes.Count;
				while (lPosition > 0 && lIndexes[lPosition - 1] > lIndex)
				{
					lPosition--;
				}
				lIndexes.Insert(lPosition, lIndex);
				lColumns.Insert(lPosition, aColumns[i]);
			}

			aDataGridView.Columns.Clear();
			aDataGridView.Columns.AddRange(lColumns.ToArray());

			foreach (DataGridViewColumn lColumn in lColumns)
			{
				DataGridColumnInfo lInfo = this.Find(lColumn.Name);
				if (lInfo != null)
				{
					lColumn.Width = Math.Max(lInfo.Width, lColumn.MinimumWidth);
					lColumn.Visible = lInfo.Visible;
				}
			}
		}

		public void SaveFromGrid(DataGridView aDataGridView)
		{
			this.fColumns.Clear();
			foreach (DataGridViewColumn lColumn in aDataGridView.Columns)
			{
				DataGridColumnInfo lInfo = new DataGridColumnInfo();
				lInfo.Name = lColumn.Name;
				lInfo.Width = lColumn.Width;
				lInfo.Visible = lColumn.Visible;
				lInfo.DisplayIndex = lColumn.DisplayIndex;
				this.fColumns.Add(lInfo);
			}
		}

		public List<DataGridColumnInfo> Columns
		{
			get { return this.fColumns; }
			set { this.fColumns = value ?? new List<DataGridColumnInfo>(); }
		}
	}

	public class DataGridColumnInfo
	{
		private int fDisplayIndex;
		private string fName;
		private bool fVisible = true;
		private int fWidth = 100;

		public int DisplayIndex
		{
			get { return this.fDisplayIndex; }
			set { this.fDisplayIndex = value; }
		}

		public string Name
		{
			get { return this.fName; }
			set { this.fName = value; }
		}

		public bool Visible
		{
			get { return this.fVisible; }
			set { this.fVisible = value; }
		}

		public int Width
		{
			get { return this.fWidth; }
			set { this.fWidth = value; }
		}
	}
}
