/*
 * Compares two profile sessions chosen in two combo boxes. Clicking Compare pairs their statistics
 * by name, from the list picked in the type combo. The pairs go to one binding source that five
 * grids share, and their totals go to a summary grid. LoadOptions reads column layouts from
 * Core.Options and binds the grids, and SaveOptions writes the layouts back. Both need the grids
 * that DoInitializeComponent creates. SetControlStates shows the control only in the Compare view
 * and refills the session lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Frames
{
	public class FreCompare : FreBase
	{
		/// <summary>
		/// These values match the order of the cbType items: "By Web Method", "By Content Type",
		/// "By Url". Reordering those items changes which session list BuildStatCompareInfo reads.
		/// </summary>
		private const int TYPE_WEB_METHOD = 0;
		private const int TYPE_WEB_CONTENT = 1;
		private const int TYPE_WEB_URL = 2;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tcStats;
		private System.Windows.Forms.TabPage tpAll;
		private System.Windows.Forms.DataGridView dvCompareAll;
		private System.Windows.Forms.TabPage tpCalls;
		private System.Windows.Forms.TabPage tpDuration;
		private System.Windows.Forms.BindingSource bsStatCompareInfo;
		private System.Windows.Forms.TabPage tpReceived;
		private System.Windows.Forms.TabPage tpSent;
		private System.Windows.Forms.ContextMenuStrip cmCompareAll;
		private System.Windows.Forms.ToolStripMenuItem mnuCompareAllColumns;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button butCompare;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbSession2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbSession1;
		private System.Windows.Forms.TabPage tpSummary;
		private System.Windows.Forms.DataGridView dvCompareSummary;
		private System.Windows.Forms.DataGridView dvCompareCalls;
		private System.Windows.Forms.DataGridView dvCompareDuration;
		private System.Windows.Forms.DataGridView dvCompareBytesIn;
		private System.Windows.Forms.DataGridView dvCompareBytesOut;
		private System.Windows.Forms.BindingSource bsSummary;
		private System.Windows.Forms.ContextMenuStrip cmCompareCalls;
		private System.Windows.Forms.ToolStripMenuItem mnuCompareCallsColumns;
		private System.Windows.Forms.ContextMenuStrip cmCompareDuration;
		private System.Windows.Forms.ToolStripMenuItem mnuCompareDurationColumns;
		private System.Windows.Forms.ContextMenuStrip cmCompareBytesIn;
		private System.Windows.Forms.ToolStripMenuItem mnuCompareBytesInColumns;
		private System.Windows.Forms.ContextMenuStrip cmCompareBytesOut;
		private System.Windows.Forms.ToolStripMenuItem mnuCompareBytesOutColumns;
		private System.Windows.Forms.ContextMenuStrip cmCompareSummary;
		private System.Windows.Forms.ToolStripMenuItem mnuCompareSummaryColumns;
		private System.Windows.Forms.ComboBox cbType;
		private System.Windows.Forms.GroupBox groupBox2;

		public FreCompare()
		{
		}

		/// <summary>
		/// Sums each metric over every compared row into four fixed summary rows, and an empty
		/// input gives four rows of zeros. Example: two rows with Call1 of 3 and 5 give a "Calls"
		/// row whose first total is 8.
		/// </summary>
		static SortableBindingList<StatCompareSummary> BuildStatCompareSummary(SortableBindingList<StatCompareInfo> aStatCompareInfos)
		{
			SortableBindingList<StatCompareSummary> result = new SortableBindingList<StatCompareSummary>();

			double totalCalls1 = 0;
			double totalCalls2 = 0;
			double totalDuration1 = 0.0;
			double totalDuration2 = 0.0;
			double totalBytesIn1 = 0.0;
			double totalBytesIn2 = 0.0;
			double totalBytesOut1 = 0.0;
			double totalBytesOut2 = 0.0;

			foreach (StatCompareInfo current in aStatCompareInfos)
			{
				totalCalls1 += current.Call1;
				totalCalls2 += current.Call2;
				totalDuration1 += current.Duration1;
				totalDuration2 += current.Duration2;
				totalBytesIn1 += current.BytesReceived1;
				totalBytesIn2 += current.BytesReceived2;
				totalBytesOut1 += current.BytesSent1;
				totalBytesOut2 += current.BytesSent2;
			}

			result.Add(new StatCompareSummary("Calls", totalCalls1, totalCalls2));
			result.Add(new StatCompareSummary("Duration", totalDuration1, totalDuration2));
			result.Add(new StatCompareSummary("Bytes in", totalBytesIn1, totalBytesIn2));
			result.Add(new StatCompareSummary("Bytes out", totalBytesOut1, totalBytesOut2));

			return result;
		}

		/// <summary>
		/// Pairs statistics by StatName. Session 2 entries are copied into a local list so that
		/// matched ones can be removed without touching the session's own list. Example: session 1
		/// {A, B} and session 2 {B, C} give (A, null), (B, B), (null, C). Unmatched session 1
		/// entries keep their order, and leftover session 2 entries follow them.
		/// </summary>
		SortableBindingList<StatCompareInfo> BuildStatCompareInfo(ProfileSession aSession1, ProfileSession aSession2)
		{
			SortableBindingList<StatCompareInfo> result = new SortableBindingList<StatCompareInfo>();

			List<StatInfo> session2Infos = new List<StatInfo>();
			SortableBindingList<StatInfo> session1Infos;

			if (cbType.SelectedIndex == TYPE_WEB_METHOD)
			{
				session1Infos = aSession1.WebMethodRequestInfoList;
				session2Infos.AddRange(aSession2.WebMethodRequestInfoList);
			}
			else if (cbType.SelectedIndex == TYPE_WEB_CONTENT)
			{
				session1Infos = aSession1.WebContentInfoList;
				session2Infos.AddRange(aSession2.WebContentInfoList);
			}
			else if (cbType.SelectedIndex == TYPE_WEB_URL)
			{
				session1Infos = aSession1.WebUrlInfoList;
				session2Infos.AddRange(aSession2.WebUrlInfoList);
			}
			else
			{
				// Reached when cbType has no selection (index -1). DoInitializeComponent sets
				// index 0 so the first Compare does not land here.
				throw new TcpSpyException("Invalid type");
			}

			for (int i = 0; i < session1Infos.Count; i++)
			{
				StatInfo session1Info = session1Infos[i];
				StatInfo session2Info = null;

				// Searches backwards over the entries not yet matched and removes the match. If
				// session 2 holds a name twice, each occurrence pairs with at most one session 1
				// entry, and the later one is used first.
				for (int j = session2Infos.Count - 1; j >= 0; j--)
				{
					if (session2Infos[j].StatName == session1Info.StatName)
					{
						session2Info = session2Infos[j];
						session2Infos.Remove(session2Info);
						break;
					}
				}

				result.Add(new StatCompareInfo(session1Info, session2Info));
			}

			for (int i = 0; i < session2Infos.Count; i++)
			{
				result.Add(new StatCompareInfo(null, session2Infos[i]));
			}

			return result;
		}

		/// <summary>
		/// Returns without change if either combo has no selection. The same session may be picked
		/// in both.
		/// </summary>
		private void butCompare_Click(object sender, System.EventArgs e)
		{
			ProfileSession session1 = cbSession1.SelectedItem as ProfileSession;
			ProfileSession session2 = cbSession2.SelectedItem as ProfileSession;

			if (session1 == null || session2 == null)
			{
				return;
			}

			SortableBindingList<StatCompareInfo> compareInfos = BuildStatCompareInfo(session1, session2);
			// All five detail grids are bound to this one source in LoadOptions, so this single
			// assignment refreshes every one of them.
			bsStatCompareInfo.DataSource = compareInfos;
			bsSummary.DataSource = BuildStatCompareSummary(compareInfos);
		}

		/// <summary>
		/// Formats only columns whose header text ends in "%". Those cells must hold a double,
		/// because the value is cast. Positive values turn green with a plus sign, negative values
		/// turn red, and zero keeps its color. Example: 12.345 becomes "+12.35 %" and -3 becomes
		/// "-3.00 %", using the current culture's number format.
		/// </summary>
		void DataGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			DataGridView grid = sender as DataGridView;

			string columnHeader = grid.Columns[e.ColumnIndex].HeaderText;

			if (columnHeader.EndsWith("%"))
			{
				if ((double)e.Value > 0)
				{
					e.CellStyle.ForeColor = Color.Green;
				}
				else if ((double)e.Value < 0)
				{
					e.CellStyle.ForeColor = Color.Red;
				}

				double value = (double)e.Value;

				if (value > 0)
				{
					e.Value = string.Format("+{0} %", value.ToString("f2"));
				}
				else
				{
					e.Value = string.Format("{0} %", value.ToString("f2"));
				}
			}
		}

		/// <summary>
		/// Saves the current selections before Clear, because Clear drops them. It then refills
		/// both lists from Core.Sessions and reselects the saved sessions, so a session added since
		/// the last refresh appears without losing the user's choice.
		/// </summary>
		private void RefreshSessions()
		{
			ProfileSession session1 = cbSession1.SelectedItem as ProfileSession;
			ProfileSession session2 = cbSession2.SelectedItem as ProfileSession;

			cbSession1.Items.Clear();
			cbSession2.Items.Clear();

			foreach (ProfileSession current in Core.Sessions)
			{
				cbSession1.Items.Add(current);
				cbSession2.Items.Add(current);
			}

			cbSession1.SelectedItem = session1;
			cbSession2.SelectedItem = session2;
		}

		/// <summary>
		/// InitializeComponent must run before the combo index is set and before the grids are set
		/// up, because it creates those controls.
		/// </summary>
		protected override void DoInitializeComponent()
		{
			base.DoInitializeComponent();
			this.InitializeComponent();

			this.cbType.SelectedIndex = 0;

			GuiHelper.InitializeDataGridView(this.dvCompareSummary);
			GuiHelper.InitializeDataGridView(this.dvCompareCalls);
			GuiHelper.InitializeDataGridView(this.dvCompareDuration);
			GuiHelper.InitializeDataGridView(this.dvCompareBytesIn);
			GuiHelper.InitializeDataGridView(this.dvCompareBytesOut);
			GuiHelper.InitializeDataGridView(this.dvCompareAll);
		}

		/// <summary>
		/// Each detail grid gets its own column settings and a different set of four flags, and the
		/// All grid passes true for every flag. The detail grids are bound to bsStatCompareInfo
		/// only after their columns are set up. The summary grid is set up the same way and bound
		/// to bsSummary.
		/// </summary>
		public override void LoadOptions()
		{
			GuiHelper.InitializeCompareDataGrid(this.dvCompareCalls, Core.Options.CompareCallsDataGridInfos, true, false, false, false);
			GuiHelper.InitializeCompareDataGrid(this.dvCompareDuration, Core.Options.CompareDurationDataGridInfos, false, true, false, false);
			GuiHelper.InitializeCompareDataGrid(this.dvCompareBytesIn, Core.Options.CompareBytesInDataGridInfos, false, false, true, false);
			GuiHelper.InitializeCompareDataGrid(this.dvCompareBytesOut, Core.Options.CompareBytesOutDataGridInfos, false, false, false, true);
			GuiHelper.InitializeCompareDataGrid(this.dvCompareAll, Core.Options.CompareAllDataGridInfos, true, true, true, true);

			this.dvCompareCalls.DataSource = this.bsStatCompareInfo;
			this.dvCompareDuration.DataSource = this.bsStatCompareInfo;
			this.dvCompareBytesIn.DataSource = this.bsStatCompareInfo;
			this.dvCompareBytesOut.DataSource = this.bsStatCompareInfo;
			this.dvCompareAll.DataSource = this.bsStatCompareInfo;

			GuiHelper.InitializeCompareSummaryDataGrid(this.dvCompareSummary, Core.Options.CompareSummaryDataGridInfos);

			this.dvCompareSummary.DataSource = this.bsSummary;

			GuiHelper.LoadVisibleColumnsInMenuStrip(this.dvCompareAll, this.mnuCompareAllColumns);
			GuiHelper.LoadVisibleColumnsInMenuStrip(this.dvCompareDuration, this.mnuCompareDurationColumns);
			GuiHelper.LoadVisibleColumnsInMenuStrip(this.dvCompareCalls, this.mnuCompareCallsColumns);
			GuiHelper.LoadVisibleColumnsInMenuStrip(this.dvCompareBytesIn, this.mnuCompareBytesInColumns);
			GuiHelper.LoadVisibleColumnsInMenuStrip(this.dvCompareBytesOut, this.mnuCompareBytesOutColumns);
			GuiHelper.LoadVisibleColumnsInMenuStrip(this.dvCompareSummary, this.mnuCompareSummaryColumns);
		}

		/// <summary>
		/// Writes each grid's current layout back into the same option objects that LoadOptions
		/// reads, so the two methods must stay in step.
		/// </summary>
		public override void SaveOptions()
		{
			Core.Options.CompareSummaryDataGridInfos.SaveFromGrid(this.dvCompareSummary);
			Core.Options.CompareCallsDataGridInfos.SaveFromGrid(this.dvCompareCalls);
			Core.Options.CompareDurationDataGridInfos.SaveFromGrid(this.dvCompareDuration);
			Core.Options.CompareBytesInDataGridInfos.SaveFromGrid(this.dvCompareBytesIn);
			Core.Options.CompareBytesOutDataGridInfos.SaveFromGrid(this.dvCompareBytesOut);
			Core.Options.CompareAllDataGridInfos.SaveFromGrid(this.dvCompareAll);
		}

		/// <summary>
		/// Refreshes the session lists on every call, so sessions created elsewhere become
		/// selectable here.
		/// </summary>
		public override void SetControlStates()
		{
			this.Visible = Core.View == UIView.Compare;

			this.RefreshSessions();
		}

		/// <summary>
		/// components owns the binding sources and context menus that were created with it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Hooks the CellFormatting event of all six grids to DataGrid_CellFormatting, and the
		/// button's Click to butCompare_Click. Each binding source is typed as StatCompareInfo or
		/// StatCompareSummary before any data exists, so the grids can build their columns from
		/// those types.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tcStats = new System.Windows.Forms.TabControl();
			this.tpSummary = new System.Windows.Forms.TabPage();
			this.dvCompareSummary = new System.Windows.Forms.DataGridView();
			this.tpCalls = new System.Windows.Forms.TabPage();
			this.dvCompareCalls = new System.Windows.Forms.DataGridView();
			this.tpDuration = new System.Windows.Forms.TabPage();
			this.dvCompareDuration = new System.Windows.Forms.DataGridView();
			this.tpReceived = new System.Windows.Forms.TabPage();
			this.dvCompareBytesIn = new System.Windows.Forms.DataGridView();
			this.tpSent = new System.Windows.Forms.TabPage();
			this.dvCompareBytesOut = new System.Windows.Forms.DataGridView();
			this.tpAll = new System.Windows.Forms.TabPage();
			this.dvCompareAll = new System.Windows.Forms.DataGridView();
			this.bsStatCompareInfo = new System.Windows.Forms.BindingSource(this.components);
			this.cmCompareAll = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCompareAllColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.cbSession2 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cbSession1 = new System.Windows.Forms.ComboBox();
			this.butCompare = new System.Windows.Forms.Button();
			this.bsSummary = new System.Windows.Forms.BindingSource(this.components);
			this.cmCompareCalls = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCompareCallsColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.cmCompareDuration = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCompareDurationColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.cmCompareBytesIn = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCompareBytesInColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.cmCompareBytesOut = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCompareBytesOutColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.cmCompareSummary = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCompareSummaryColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.cbType = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tcStats.SuspendLayout();
			this.tpSummary.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvCompareSummary)).BeginInit();
			this.tpCalls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvCompareCalls)).BeginInit();
			this.tpDuration.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvCompareDuration)).BeginInit();
			this.tpReceived.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvCompareBytesIn)).BeginInit();
			this.tpSent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvCompareBytesOut)).BeginInit();
			this.tpAll.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvCompareAll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsStatCompareInfo)).BeginInit();
			this.cmCompareAll.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsSummary)).BeginInit();
			this.cmCompareCalls.SuspendLayout();
			this.cmCompareDuration.SuspendLayout();
			this.cmCompareBytesIn.SuspendLayout();
			this.cmCompareBytesOut.SuspendLayout();
			this.cmCompareSummary.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tcStats
			// 
			this.tcStats.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tcStats.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tcStats.Controls.Add(this.tpSummary);
			this.tcStats.Controls.Add(this.tpCalls);
			this.tcStats.Controls.Add(this.tpDuration);
			this.tcStats.Controls.Add(this.tpReceived);
			this.tcStats.Controls.Add(this.tpSent);
			this.tcStats.Controls.Add(this.tpAll);
			this.tcStats.Location = new System.Drawing.Point(0, 77);
			this.tcStats.Multiline = true;
			this.tcStats.Name = "tcStats";
			this.tcStats.SelectedIndex = 0;
			this.tcStats.Size = new System.Drawing.Size(496, 305);
			this.tcStats.TabIndex = 1;
			// 
			// tpSummary
			// 
			this.tpSummary.Controls.Add(this.dvCompareSummary);
			this.tpSummary.Location = new System.Drawing.Point(4, 4);
			this.tpSummary.Name = "tpSummary";
			this.tpSummary.Padding = new System.Windows.Forms.Padding(3);
			this.tpSummary.Size = new System.Drawing.Size(488, 279);
			this.tpSummary.TabIndex = 5;
			this.tpSummary.Text = "Summary";
			this.tpSummary.UseVisualStyleBackColor = true;
			// 
			// dvCompareSummary
			// 
			this.dvCompareSummary.AllowUserToAddRows = false;
			this.dvCompareSummary.AllowUserToDeleteRows = false;
			this.dvCompareSummary.AllowUserToOrderColumns = true;
			this.dvCompareSummary.AllowUserToResizeRows = false;
			this.dvCompareSummary.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvCompareSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvCompareSummary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvCompareSummary.Location = new System.Drawing.Point(3, 3);
			this.dvCompareSummary.MultiSelect = false;
			this.dvCompareSummary.Name = "dvCompareSummary";
			this.dvCompareSummary.ReadOnly = true;
			this.dvCompareSummary.RowHeadersVisible = false;
			this.dvCompareSummary.RowHeadersWidth = 32;
			this.dvCompareSummary.RowTemplate.Height = 18;
			this.dvCompareSummary.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvCompareSummary.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvCompareSummary.ShowCellErrors = false;
			this.dvCompareSummary.ShowCellToolTips = false;
			this.dvCompareSummary.ShowEditingIcon = false;
			this.dvCompareSummary.ShowRowErrors = false;
			this.dvCompareSummary.Size = new System.Drawing.Size(482, 273);
			this.dvCompareSummary.TabIndex = 2;
			this.dvCompareSummary.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGrid_CellFormatting);
			// 
			// tpCalls
			// 
			this.tpCalls.Controls.Add(this.dvCompareCalls);
			this.tpCalls.Location = new System.Drawing.Point(4, 4);
			this.tpCalls.Name = "tpCalls";
			this.tpCalls.Padding = new System.Windows.Forms.Padding(3);
			this.tpCalls.Size = new System.Drawing.Size(488, 279);
			this.tpCalls.TabIndex = 1;
			this.tpCalls.Text = "Calls";
			this.tpCalls.UseVisualStyleBackColor = true;
			// 
			// dvCompareCalls
			// 
			this.dvCompareCalls.AllowUserToAddRows = false;
			this.dvCompareCalls.AllowUserToDeleteRows = false;
			this.dvCompareCalls.AllowUserToOrderColumns = true;
			this.dvCompareCalls.AllowUserToResizeRows = false;
			this.dvCompareCalls.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvCompareCalls.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvCompareCalls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvCompareCalls.Location = new System.Drawing.Point(3, 3);
			this.dvCompareCalls.MultiSelect = false;
			this.dvCompareCalls.Name = "dvCompareCalls";
			this.dvCompareCalls.ReadOnly = true;
			this.dvCompareCalls.RowHeadersVisible = false;
			this.dvCompareCalls.RowHeadersWidth = 32;
			this.dvCompareCalls.RowTemplate.Height = 18;
			this.dvCompareCalls.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvCompareCalls.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvCompareCalls.ShowCellErrors = false;
			this.dvCompareCalls.ShowCellToolTips = false;
			this.dvCompareCalls.ShowEditingIcon = false;
			this.dvCompareCalls.ShowRowErrors = false;
			this.dvCompareCalls.Size = new System.Drawing.Size(482, 273);
			this.dvCompareCalls.TabIndex = 1;
			this.dvCompareCalls.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGrid_CellFormatting);
			// 
			// tpDuration
			// 
			this.tpDuration.Controls.Add(this.dvCompareDuration);
			this.tpDuration.Location = new System.Drawing.Point(4, 4);
			this.tpDuration.Name = "tpDuration";
			this.tpDuration.Padding = new System.Windows.Forms.Padding(3);
			this.tpDuration.Size = new System.Drawing.Size(488, 279);
			this.tpDuration.TabIndex = 2;
			this.tpDuration.Text = "Duration";
			this.tpDuration.UseVisualStyleBackColor = true;
			// 
			// dvCompareDuration
			// 
			this.dvCompareDuration.AllowUserToAddRows = false;
			this.dvCompareDuration.AllowUserToDeleteRows = false;
			this.dvCompareDuration.AllowUserToOrderColumns = true;
			this.dvCompareDuration.AllowUserToResizeRows = false;
			this.dvCompareDuration.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvCompareDuration.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvCompareDuration.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvCompareDuration.Location = new System.Drawing.Point(3, 3);
			this.dvCompareDuration.MultiSelect = false;
			this.dvCompareDuration.Name = "dvCompareDuration";
			this.dvCompareDuration.ReadOnly = true;
			this.dvCompareDuration.RowHeadersVisible = false;
			this.dvCompareDuration.RowHeadersWidth = 32;
			this.dvCompareDuration.RowTemplate.Height = 18;
			this.dvCompareDuration.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvCompareDuration.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvCompareDuration.ShowCellErrors = false;
			this.dvCompareDuration.ShowCellToolTips = false;
			this.dvCompareDuration.ShowEditingIcon = false;
			this.dvCompareDuration.ShowRowErrors = false;
			this.dvCompareDuration.Size = new System.Drawing.Size(482, 273);
			this.dvCompareDuration.TabIndex = 1;
			this.dvCompareDuration.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGrid_CellFormatting);
			// 
			// tpReceived
			// 
			this.tpReceived.Controls.Add(this.dvCompareBytesIn);
			this.tpReceived.Location = new System.Drawing.Point(4, 4);
			this.tpReceived.Name = "tpReceived";
			this.tpReceived.Padding = new System.Windows.Forms.Padding(3);
			this.tpReceived.Size = new System.Drawing.Size(488, 279);
			this.tpReceived.TabIndex = 3;
			this.tpReceived.Text = "Bytes in";
			this.tpReceived.UseVisualStyleBackColor = true;
			// 
			// dvCompareBytesIn
			// 
			this.dvCompareBytesIn.AllowUserToAddRows = false;
			this.dvCompareBytesIn.AllowUserToDeleteRows = false;
			this.dvCompareBytesIn.AllowUserToOrderColumns = true;
			this.dvCompareBytesIn.AllowUserToResizeRows = false;
			this.dvCompareBytesIn.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvCompareBytesIn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvCompareBytesIn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvCompareBytesIn.Location = new System.Drawing.Point(3, 3);
			this.dvCompareBytesIn.MultiSelect = false;
			this.dvCompareBytesIn.Name = "dvCompareBytesIn";
			this.dvCompareBytesIn.ReadOnly = true;
			this.dvCompareBytesIn.RowHeadersVisible = false;
			this.dvCompareBytesIn.RowHeadersWidth = 32;
			this.dvCompareBytesIn.RowTemplate.Height = 18;
			this.dvCompareBytesIn.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvCompareBytesIn.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvCompareBytesIn.ShowCellErrors = false;
			this.dvCompareBytesIn.ShowCellToolTips = false;
			this.dvCompareBytesIn.ShowEditingIcon = false;
			this.dvCompareBytesIn.ShowRowErrors = false;
			this.dvCompareBytesIn.Size = new System.Drawing.Size(482, 273);
			this.dvCompareBytesIn.TabIndex = 1;
			this.dvCompareBytesIn.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGrid_CellFormatting);
			// 
			// tpSent
			// 
			this.tpSent.Controls.Add(this.dvCompareBytesOut);
			this.tpSent.Location = new System.Drawing.Point(4, 4);
			this.tpSent.Name = "tpSent";
			this.tpSent.Padding = new System.Windows.Forms.Padding(3);
			this.tpSent.Size = new System.Drawing.Size(488, 279);
			this.tpSent.TabIndex = 4;
			this.tpSent.Text = "Byte out";
			this.tpSent.UseVisualStyleBackColor = true;
			// 
			// dvCompareBytesOut
			// 
			this.dvCompareBytesOut.AllowUserToAddRows = false;
			this.dvCompareBytesOut.AllowUserToDeleteRows = false;
			this.dvCompareBytesOut.AllowUserToOrderColumns = true;
			this.dvCompareBytesOut.AllowUserToResizeRows = false;
			this.dvCompareBytesOut.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvCompareBytesOut.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvCompareBytesOut.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvCompareBytesOut.Location = new System.Drawing.Point(3, 3);
			this.dvCompareBytesOut.MultiSelect = false;
			this.dvCompareBytesOut.Name = "dvCompareBytesOut";
			this.dvCompareBytesOut.ReadOnly = true;
			this.dvCompareBytesOut.RowHeadersVisible = false;
			this.dvCompareBytesOut.RowHeadersWidth = 32;
			this.dvCompareBytesOut.RowTemplate.Height = 18;
			this.dvCompareBytesOut.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvCompareBytesOut.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvCompareBytesOut.ShowCellErrors = false;
			this.dvCompareBytesOut.ShowCellToolTips = false;
			this.dvCompareBytesOut.ShowEditingIcon = false;
			this.dvCompareBytesOut.ShowRowErrors = false;
			this.dvCompareBytesOut.Size = new System.Drawing.Size(482, 273);
			this.dvCompareBytesOut.TabIndex = 1;
			this.dvCompareBytesOut.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGrid_CellFormatting);
			// 
			// tpAll
			// 
			this.tpAll.Controls.Add(this.dvCompareAll);
			this.tpAll.Location = new System.Drawing.Point(4, 4);
			this.tpAll.Name = "tpAll";
			this.tpAll.Padding = new System.Windows.Forms.Padding(3);
			this.tpAll.Size = new System.Drawing.Size(488, 279);
			this.tpAll.TabIndex = 0;
			this.tpAll.Text = "All";
			this.tpAll.UseVisualStyleBackColor = true;
			// 
			// dvCompareAll
			// 
			this.dvCompareAll.AllowUserToAddRows = false;
			this.dvCompareAll.AllowUserToDeleteRows = false;
			this.dvCompareAll.AllowUserToOrderColumns = true;
			this.dvCompareAll.AllowUserToResizeRows = false;
			this.dvCompareAll.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvCompareAll.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvCompareAll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvCompareAll.Location = new System.Drawing.Point(3, 3);
			this.dvCompareAll.MultiSelect = false;
			this.dvCompareAll.Name = "dvCompareAll";
			this.dvCompareAll.ReadOnly = true;
			this.dvCompareAll.RowHeadersVisible = false;
			this.dvCompareAll.RowHeadersWidth = 32;
			this.dvCompareAll.RowTemplate.Height = 18;
			this.dvCompareAll.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvCompareAll.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvCompareAll.ShowCellErrors = false;
			this.dvCompareAll.ShowCellToolTips = false;
			this.dvCompareAll.ShowEditingIcon = false;
			this.dvCompareAll.ShowRowErrors = false;
			this.dvCompareAll.Size = new System.Drawing.Size(482, 273);
			this.dvCompareAll.TabIndex = 0;
			this.dvCompareAll.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.DataGrid_CellFormatting);
			// 
			// bsStatCompareInfo
			// 
			this.bsStatCompareInfo.DataSource = typeof(Daldevel.TcpSpy.Business.StatCompareInfo);
			// 
			// cmCompareAll
			// 
			this.cmCompareAll.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCompareAllColumns});
			this.cmCompareAll.Name = "cmConnectionView";
			this.cmCompareAll.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.cmCompareAll.Size = new System.Drawing.Size(126, 26);
			// 
			// mnuCompareAllColumns
			// 
			this.mnuCompareAllColumns.Name = "mnuCompareAllColumns";
			this.mnuCompareAllColumns.Size = new System.Drawing.Size(125, 22);
			this.mnuCompareAllColumns.Text = "Columns";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.cbSession2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cbSession1);
			this.groupBox1.Location = new System.Drawing.Point(7, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(217, 68);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Sessions";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(21, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "#2";
			// 
			// cbSession2
			// 
			this.cbSession2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSession2.FormattingEnabled = true;
			this.cbSession2.Location = new System.Drawing.Point(43, 41);
			this.cbSession2.Name = "cbSession2";
			this.cbSession2.Size = new System.Drawing.Size(149, 21);
			this.cbSession2.Sorted = true;
			this.cbSession2.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(21, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "#1";
			// 
			// cbSession1
			// 
			this.cbSession1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSession1.FormattingEnabled = true;
			this.cbSession1.Location = new System.Drawing.Point(43, 15);
			this.cbSession1.Name = "cbSession1";
			this.cbSession1.Size = new System.Drawing.Size(149, 21);
			this.cbSession1.Sorted = true;
			this.cbSession1.TabIndex = 0;
			// 
			// butCompare
			// 
			this.butCompare.Location = new System.Drawing.Point(131, 15);
			this.butCompare.Name = "butCompare";
			this.butCompare.Size = new System.Drawing.Size(65, 23);
			this.butCompare.TabIndex = 4;
			this.butCompare.Text = "Compare";
			this.butCompare.UseVisualStyleBackColor = true;
			this.butCompare.Click += new System.EventHandler(this.butCompare_Click);
			// 
			// bsSummary
			// 
			this.bsSummary.DataSource = typeof(Daldevel.TcpSpy.Business.StatCompareSummary);
			// 
			// cmCompareCalls
			// 
			this.cmCompareCalls.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCompareCallsColumns});
			this.cmCompareCalls.Name = "cmConnectionView";
			this.cmCompareCalls.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.cmCompareCalls.Size = new System.Drawing.Size(126, 26);
			// 
			// mnuCompareCallsColumns
			// 
			this.mnuCompareCallsColumns.Name = "mnuCompareCallsColumns";
			this.mnuCompareCallsColumns.Size = new System.Drawing.Size(125, 22);
			this.mnuCompareCallsColumns.Text = "Columns";
			// 
			// cmCompareDuration
			// 
			this.cmCompareDuration.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCompareDurationColumns});
			this.cmCompareDuration.Name = "cmConnectionView";
			this.cmCompareDuration.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.cmCompareDuration.Size = new System.Drawing.Size(126, 26);
			// 
			// mnuCompareDurationColumns
			// 
			this.mnuCompareDurationColumns.Name = "mnuCompareDurationColumns";
			this.mnuCompareDurationColumns.Size = new System.Drawing.Size(125, 22);
			this.mnuCompareDurationColumns.Text = "Columns";
			// 
			// cmCompareBytesIn
			// 
			this.cmCompareBytesIn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCompareBytesInColumns});
			this.cmCompareBytesIn.Name = "cmConnectionView";
			this.cmCompareBytesIn.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.cmCompareBytesIn.Size = new System.Drawing.Size(126, 26);
			// 
			// mnuCompareBytesInColumns
			// 
			this.mnuCompareBytesInColumns.Name = "mnuCompareBytesInColumns";
			this.mnuCompareBytesInColumns.Size = new System.Drawing.Size(125, 22);
			this.mnuCompareBytesInColumns.Text = "Columns";
			// 
			// cmCompareBytesOut
			// 
			this.cmCompareBytesOut.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCompareBytesOutColumns});
			this.cmCompareBytesOut.Name = "cmConnectionView";
			this.cmCompareBytesOut.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.cmCompareBytesOut.Size = new System.Drawing.Size(126, 26);
			// 
			// mnuCompareBytesOutColumns
			// 
			this.mnuCompareBytesOutColumns.Name = "mnuCompareBytesOutColumns";
			this.mnuCompareBytesOutColumns.Size = new System.Drawing.Size(125, 22);
			this.mnuCompareBytesOutColumns.Text = "Columns";
			// 
			// cmCompareSummary
			// 
			this.cmCompareSummary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCompareSummaryColumns});
			this.cmCompareSummary.Name = "cmConnectionView";
			this.cmCompareSummary.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.cmCompareSummary.Size = new System.Drawing.Size(126, 26);
			// 
			// mnuCompareSummaryColumns
			// 
			this.mnuCompareSummaryColumns.Name = "mnuCompareSummaryColumns";
			this.mnuCompareSummaryColumns.Size = new System.Drawing.Size(125, 22);
			this.mnuCompareSummaryColumns.Text = "Columns";
			// 
			// cbType
			// 
			this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbType.FormattingEnabled = true;
			this.cbType.Items.AddRange(new object[] {
            "By Web Method",
            "By Content Type",
            "By Url"});
			this.cbType.Location = new System.Drawing.Point(9, 16);
			this.cbType.Name = "cbType";
			this.cbType.Size = new System.Drawing.Size(116, 21);
			this.cbType.TabIndex = 5;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.butCompare);
			this.groupBox2.Controls.Add(this.cbType);
			this.groupBox2.Location = new System.Drawing.Point(230, 3);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(206, 68);
			this.groupBox2.TabIndex = 6;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Type";
			// 
			// FreCompare
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.tcStats);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "FreCompare";
			this.Size = new System.Drawing.Size(496, 382);
			this.tcStats.ResumeLayout(false);
			this.tpSummary.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvCompareSummary)).EndInit();
			this.tpCalls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvCompareCalls)).EndInit();
			this.tpDuration.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvCompareDuration)).EndInit();
			this.tpReceived.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvCompareBytesIn)).EndInit();
			this.tpSent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvCompareBytesOut)).EndInit();
			this.tpAll.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvCompareAll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsStatCompareInfo)).EndInit();
			this.cmCompareAll.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsSummary)).EndInit();
			this.cmCompareCalls.ResumeLayout(false);
			this.cmCompareDuration.ResumeLayout(false);
			this.cmCompareBytesIn.ResumeLayout(false);
			this.cmCompareBytesOut.ResumeLayout(false);
			this.cmCompareSummary.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
