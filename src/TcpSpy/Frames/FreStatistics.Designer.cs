using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Daldevel.TcpSpy.Frames
{
	public partial class FreStatistics
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private System.Windows.Forms.TabControl tcStats;
		private System.Windows.Forms.TabPage tpWebMethodInfos;
		private System.Windows.Forms.SplitContainer splitContainer5;
		private System.Windows.Forms.DataGridView dvWebMethodInfos;
		private System.Windows.Forms.DataGridView dvWebMethodInfoDetails;
		private System.Windows.Forms.BindingSource bsWebMethodInfos;
		private System.Windows.Forms.BindingSource bsWebMethodInfoDetails;
		private System.Windows.Forms.ContextMenuStrip cmStats;
		private System.Windows.Forms.ToolStripMenuItem mnuStatsColumns;
		private System.Windows.Forms.ContextMenuStrip cmStatsDetails;
		private System.Windows.Forms.ToolStripMenuItem mnuStatsDetailsColumns;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mnuFlag;
		private System.Windows.Forms.ToolStripMenuItem mnuRemoveConnectionView;
		private System.Windows.Forms.ToolStripMenuItem mnuExcludeFromStatistics;
		private System.Windows.Forms.ToolStripMenuItem mnuIncludeInStatistics;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.TabPage tpSummary;
		private System.Windows.Forms.TabPage tpWebContentInfos;
		private System.Windows.Forms.TabPage tpWebUrlInfos;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.DataGridView dvWebContentInfos;
		private System.Windows.Forms.DataGridView dvWebContentInfoDetails;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.DataGridView dvWebUrlInfos;
		private System.Windows.Forms.DataGridView dvWebUrlInfoDetails;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.DataGridView dataGridView2;
		private System.Windows.Forms.BindingSource bsWebContentInfos;
		private System.Windows.Forms.BindingSource bsWebContentInfoDetails;
		private System.Windows.Forms.BindingSource bsWebUrlInfos;
		private System.Windows.Forms.BindingSource bsWebUrlInfoDetails;
		private System.Drawing.PieChart.PieChartControl Chart;
		private System.Windows.Forms.Label lblTotalDuration;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label lblTotalBytesOut;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lblTotalBytesIn;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label lblRequestCount;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblConnectionCount;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbChartGroup;
		private System.Windows.Forms.ComboBox cbChartType;
		private System.Windows.Forms.Button butRefresh;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem mnuViewDetail;
		private System.Windows.Forms.Label lblActiveConnection;
		private System.Windows.Forms.Label label3;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tcStats = new System.Windows.Forms.TabControl();
			this.tpSummary = new System.Windows.Forms.TabPage();
			this.lblActiveConnection = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.butRefresh = new System.Windows.Forms.Button();
			this.lblTotalDuration = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.lblTotalBytesOut = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.lblTotalBytesIn = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.lblRequestCount = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblConnectionCount = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.cbChartGroup = new System.Windows.Forms.ComboBox();
			this.cbChartType = new System.Windows.Forms.ComboBox();
			this.Chart = new System.Drawing.PieChart.PieChartControl();
			this.tpWebMethodInfos = new System.Windows.Forms.TabPage();
			this.splitContainer5 = new System.Windows.Forms.SplitContainer();
			this.dvWebMethodInfos = new System.Windows.Forms.DataGridView();
			this.cmStats = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuStatsColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.dvWebMethodInfoDetails = new System.Windows.Forms.DataGridView();
			this.cmStatsDetails = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuStatsDetailsColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuViewDetail = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuFlag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExcludeFromStatistics = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuIncludeInStatistics = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuRemoveConnectionView = new System.Windows.Forms.ToolStripMenuItem();
			this.tpWebContentInfos = new System.Windows.Forms.TabPage();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.dvWebContentInfos = new System.Windows.Forms.DataGridView();
			this.dvWebContentInfoDetails = new System.Windows.Forms.DataGridView();
			this.tpWebUrlInfos = new System.Windows.Forms.TabPage();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.dvWebUrlInfos = new System.Windows.Forms.DataGridView();
			this.dvWebUrlInfoDetails = new System.Windows.Forms.DataGridView();
			this.bsWebMethodInfos = new System.Windows.Forms.BindingSource(this.components);
			this.bsWebMethodInfoDetails = new System.Windows.Forms.BindingSource(this.components);
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.dataGridView2 = new System.Windows.Forms.DataGridView();
			this.bsWebContentInfos = new System.Windows.Forms.BindingSource(this.components);
			this.bsWebContentInfoDetails = new System.Windows.Forms.BindingSource(this.components);
			this.bsWebUrlInfos = new System.Windows.Forms.BindingSource(this.components);
			this.bsWebUrlInfoDetails = new System.Windows.Forms.BindingSource(this.components);
			this.tcStats.SuspendLayout();
			this.tpSummary.SuspendLayout();
			this.tpWebMethodInfos.SuspendLayout();
			this.splitContainer5.Panel1.SuspendLayout();
			this.splitContainer5.Panel2.SuspendLayout();
			this.splitContainer5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvWebMethodInfos)).BeginInit();
			this.cmStats.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvWebMethodInfoDetails)).BeginInit();
			this.cmStatsDetails.SuspendLayout();
			this.tpWebContentInfos.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvWebContentInfos)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dvWebContentInfoDetails)).BeginInit();
			this.tpWebUrlInfos.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dvWebUrlInfos)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dvWebUrlInfoDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebMethodInfos)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebMethodInfoDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebContentInfos)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebContentInfoDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebUrlInfos)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebUrlInfoDetails)).BeginInit();
			this.SuspendLayout();
			// 
			// tcStats
			// 
			this.tcStats.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tcStats.Controls.Add(this.tpSummary);
			this.tcStats.Controls.Add(this.tpWebMethodInfos);
			this.tcStats.Controls.Add(this.tpWebContentInfos);
			this.tcStats.Controls.Add(this.tpWebUrlInfos);
			this.tcStats.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcStats.Font = new System.Drawing.Font(@"Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tcStats.Location = new System.Drawing.Point(0, 0);
			this.tcStats.Multiline = true;
			this.tcStats.Name = @"tcStats";
			this.tcStats.SelectedIndex = 0;
			this.tcStats.Size = new System.Drawing.Size(598, 359);
			this.tcStats.TabIndex = 1;
			// 
			// tpSummary
			// 
			this.tpSummary.Controls.Add(this.lblActiveConnection);
			this.tpSummary.Controls.Add(this.label3);
			this.tpSummary.Controls.Add(this.butRefresh);
			this.tpSummary.Controls.Add(this.lblTotalDuration);
			this.tpSummary.Controls.Add(this.label10);
			this.tpSummary.Controls.Add(this.lblTotalBytesOut);
			this.tpSummary.Controls.Add(this.label8);
			this.tpSummary.Controls.Add(this.lblTotalBytesIn);
			this.tpSummary.Controls.Add(this.label6);
			this.tpSummary.Controls.Add(this.lblRequestCount);
			this.tpSummary.Controls.Add(this.label4);
			this.tpSummary.Controls.Add(this.lblConnectionCount);
			this.tpSummary.Controls.Add(this.label1);
			this.tpSummary.Controls.Add(this.cbChartGroup);
			this.tpSummary.Controls.Add(this.cbChartType);
			this.tpSummary.Controls.Add(this.Chart);
			this.tpSummary.Location = new System.Drawing.Point(4, 4);
			this.tpSummary.Name = @"tpSummary";
			this.tpSummary.Size = new System.Drawing.Size(590, 333);
			this.tpSummary.TabIndex = 3;
			this.tpSummary.Text = @"Summary";
			this.tpSummary.UseVisualStyleBackColor = true;
			//
			// lblActiveConnection
			//
			this.lblActiveConnection.AutoSize = true;
			this.lblActiveConnection.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.lblActiveConnection.Location = new System.Drawing.Point(513, 63);
			this.lblActiveConnection.Name = @"lblActiveConnection";
			this.lblActiveConnection.Size = new System.Drawing.Size(13, 13);
			this.lblActiveConnection.TabIndex = 15;
			this.lblActiveConnection.Text = @"0";
			this.lblActiveConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.label3.Location = new System.Drawing.Point(416, 63);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(98, 13);
			this.label3.TabIndex = 14;
			this.label3.Text = "Active Connection:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// butRefresh
			// 
			this.butRefresh.Location = new System.Drawing.Point(279, 12);
			this.butRefresh.Name = @"butRefresh";
			this.butRefresh.Size = new System.Drawing.Size(75, 23);
			this.butRefresh.TabIndex = 13;
			this.butRefresh.Text = @"Refresh";
			this.butRefresh.UseVisualStyleBackColor = true;
			this.butRefresh.Click += new System.EventHandler(this.butRefresh_Click);
			// 
			// lblTotalDuration
			// 
			this.lblTotalDuration.AutoSize = true;
			this.lblTotalDuration.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.lblTotalDuration.Location = new System.Drawing.Point(513, 155);
			this.lblTotalDuration.Name = @"lblTotalDuration";
			this.lblTotalDuration.Size = new System.Drawing.Size(29, 13);
			this.lblTotalDuration.TabIndex = 12;
			this.lblTotalDuration.Text = @"0 ms";
			this.lblTotalDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.label10.Location = new System.Drawing.Point(416, 155);
			this.label10.Name = @"label10";
			this.label10.Size = new System.Drawing.Size(78, 13);
			this.label10.TabIndex = 11;
			this.label10.Text = @"Total duration:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTotalBytesOut
			// 
			this.lblTotalBytesOut.AutoSize = true;
			this.lblTotalBytesOut.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.lblTotalBytesOut.Location = new System.Drawing.Point(513, 132);
			this.lblTotalBytesOut.Name = @"lblTotalBytesOut";
			this.lblTotalBytesOut.Size = new System.Drawing.Size(51, 13);
			this.lblTotalBytesOut.TabIndex = 10;
			this.lblTotalBytesOut.Text = @"0 byte(s)";
			this.lblTotalBytesOut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.label8.Location = new System.Drawing.Point(416, 132);
			this.label8.Name = @"label8";
			this.label8.Size = new System.Drawing.Size(84, 13);
			this.label8.TabIndex = 9;
			this.label8.Text = @"Total bytes out:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTotalBytesIn
			// 
			this.lblTotalBytesIn.AutoSize = true;
			this.lblTotalBytesIn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.lblTotalBytesIn.Location = new System.Drawing.Point(513, 109);
			this.lblTotalBytesIn.Name = @"lblTotalBytesIn";
			this.lblTotalBytesIn.Size = new System.Drawing.Size(51, 13);
			this.lblTotalBytesIn.TabIndex = 8;
			this.lblTotalBytesIn.Text = @"0 byte(s)";
			this.lblTotalBytesIn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.label6.Location = new System.Drawing.Point(416, 109);
			this.label6.Name = @"label6";
			this.label6.Size = new System.Drawing.Size(76, 13);
			this.label6.TabIndex = 7;
			this.label6.Text = @"Total bytes in:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRequestCount
			// 
			this.lblRequestCount.AutoSize = true;
			this.lblRequestCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.lblRequestCount.Location = new System.Drawing.Point(513, 86);
			this.lblRequestCount.Name = @"lblRequestCount";
			this.lblRequestCount.Size = new System.Drawing.Size(13, 13);
			this.lblRequestCount.TabIndex = 6;
			this.lblRequestCount.Text = @"0";
			this.lblRequestCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.label4.Location = new System.Drawing.Point(416, 86);
			this.label4.Name = @"label4";
			this.label4.Size = new System.Drawing.Size(81, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = @"Request count:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblConnectionCount
			// 
			this.lblConnectionCount.AutoSize = true;
			this.lblConnectionCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.lblConnectionCount.Location = new System.Drawing.Point(513, 40);
			this.lblConnectionCount.Name = @"lblConnectionCount";
			this.lblConnectionCount.Size = new System.Drawing.Size(13, 13);
			this.lblConnectionCount.TabIndex = 4;
			this.lblConnectionCount.Text = @"0";
			this.lblConnectionCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
			this.label1.Location = new System.Drawing.Point(416, 40);
			this.label1.Name = @"label1";
			this.label1.Size = new System.Drawing.Size(95, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = @"Connection count:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbChartGroup
			// 
			this.cbChartGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbChartGroup.FormattingEnabled = true;
			this.cbChartGroup.Items.AddRange(new object[] {
			@"Duration",
			@"Bytes in",
			@"Bytes out",
			@"Calls"});
			this.cbChartGroup.Location = new System.Drawing.Point(146, 13);
			this.cbChartGroup.Name = "cbChartGroup";
			this.cbChartGroup.Size = new System.Drawing.Size(121, 21);
			this.cbChartGroup.TabIndex = 2;
			this.cbChartGroup.SelectedIndexChanged += new System.EventHandler(this.cbChartGroup_SelectedIndexChanged);
			// 
			// cbChartType
			// 
			this.cbChartType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbChartType.FormattingEnabled = true;
			this.cbChartType.Items.AddRange(new object[] {
			@"By Web Method",
			@"By Content Type",
			@"By Url"});
			this.cbChartType.Location = new System.Drawing.Point(12, 13);
			this.cbChartType.Name = "cbChartType";
			this.cbChartType.Size = new System.Drawing.Size(121, 21);
			this.cbChartType.TabIndex = 1;
			this.cbChartType.SelectedIndexChanged += new System.EventHandler(this.cbChartType_SelectedIndexChanged);
			// 
			// Chart
			// 
			this.Chart.Location = new System.Drawing.Point(12, 40);
			this.Chart.Name = @"Chart";
			this.Chart.Size = new System.Drawing.Size(398, 279);
			this.Chart.TabIndex = 0;
			this.Chart.ToolTips = null;
			// 
			// tpWebMethodInfos
			// 
			this.tpWebMethodInfos.Controls.Add(this.splitContainer5);
			this.tpWebMethodInfos.Location = new System.Drawing.Point(4, 4);
			this.tpWebMethodInfos.Name = @"tpWebMethodInfos";
			this.tpWebMethodInfos.Padding = new System.Windows.Forms.Padding(3);
			this.tpWebMethodInfos.Size = new System.Drawing.Size(590, 333);
			this.tpWebMethodInfos.TabIndex = 0;
			this.tpWebMethodInfos.Text = @"By Web Method";
			this.tpWebMethodInfos.UseVisualStyleBackColor = true;
			// 
			// splitContainer5
			// 
			this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer5.Location = new System.Drawing.Point(3, 3);
			this.splitContainer5.Name = @"splitContainer5";
			this.splitContainer5.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer5.Panel1
			// 
			this.splitContainer5.Panel1.Controls.Add(this.dvWebMethodInfos);
			// 
			// splitContainer5.Panel2
			// 
			this.splitContainer5.Panel2.Controls.Add(this.dvWebMethodInfoDetails);
			this.splitContainer5.Size = new System.Drawing.Size(584, 327);
			this.splitContainer5.SplitterDistance = 226;
			this.splitContainer5.TabIndex = 1;
			// 
			// dvWebMethodInfos
			// 
			this.dvWebMethodInfos.AllowUserToAddRows = false;
			this.dvWebMethodInfos.AllowUserToDeleteRows = false;
			this.dvWebMethodInfos.AllowUserToOrderColumns = true;
			this.dvWebMethodInfos.AllowUserToResizeRows = false;
			this.dvWebMethodInfos.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvWebMethodInfos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvWebMethodInfos.ContextMenuStrip = this.cmStats;
			this.dvWebMethodInfos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvWebMethodInfos.Location = new System.Drawing.Point(0, 0);
			this.dvWebMethodInfos.MultiSelect = false;
			this.dvWebMethodInfos.Name = "dvWebMethodInfos";
			this.dvWebMethodInfos.ReadOnly = true;
			this.dvWebMethodInfos.RowHeadersVisible = false;
			this.dvWebMethodInfos.RowHeadersWidth = 32;
			this.dvWebMethodInfos.RowTemplate.Height = 18;
			this.dvWebMethodInfos.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvWebMethodInfos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvWebMethodInfos.ShowCellErrors = false;
			this.dvWebMethodInfos.ShowCellToolTips = false;
			this.dvWebMethodInfos.ShowEditingIcon = false;
			this.dvWebMethodInfos.ShowRowErrors = false;
			this.dvWebMethodInfos.Size = new System.Drawing.Size(584, 226);
			this.dvWebMethodInfos.TabIndex = 0;
			this.dvWebMethodInfos.CurrentCellChanged += new System.EventHandler(this.dvWebMethodInfos_CurrentCellChanged);
			// 
			// cmStats
			// 
			this.cmStats.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuStatsColumns});
			this.cmStats.Name = "cmConnectionView";
			this.cmStats.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.cmStats.Size = new System.Drawing.Size(126, 26);
			// 
			// mnuStatsColumns
			// 
			this.mnuStatsColumns.Name = "mnuStatsColumns";
			this.mnuStatsColumns.Size = new System.Drawing.Size(125, 22);
			this.mnuStatsColumns.Text = @"Columns";
			// 
			// dvWebMethodInfoDetails
			// 
			this.dvWebMethodInfoDetails.AllowUserToAddRows = false;
			this.dvWebMethodInfoDetails.AllowUserToDeleteRows = false;
			this.dvWebMethodInfoDetails.AllowUserToOrderColumns = true;
			this.dvWebMethodInfoDetails.AllowUserToResizeRows = false;
			this.dvWebMethodInfoDetails.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvWebMethodInfoDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvWebMethodInfoDetails.ContextMenuStrip = this.cmStatsDetails;
			this.dvWebMethodInfoDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvWebMethodInfoDetails.Location = new System.Drawing.Point(0, 0);
			this.dvWebMethodInfoDetails.MultiSelect = false;
			this.dvWebMethodInfoDetails.Name = "dvWebMethodInfoDetails";
			this.dvWebMethodInfoDetails.ReadOnly = true;
			this.dvWebMethodInfoDetails.RowHeadersVisible = false;
			this.dvWebMethodInfoDetails.RowHeadersWidth = 32;
			this.dvWebMethodInfoDetails.RowTemplate.Height = 18;
			this.dvWebMethodInfoDetails.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvWebMethodInfoDetails.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvWebMethodInfoDetails.ShowCellErrors = false;
			this.dvWebMethodInfoDetails.ShowCellToolTips = false;
			this.dvWebMethodInfoDetails.ShowEditingIcon = false;
			this.dvWebMethodInfoDetails.ShowRowErrors = false;
			this.dvWebMethodInfoDetails.Size = new System.Drawing.Size(584, 97);
			this.dvWebMethodInfoDetails.TabIndex = 1;
			this.dvWebMethodInfoDetails.DoubleClick += new System.EventHandler(this.dvWebMethodInfoDetails_DoubleClick);
			// 
			// cmStatsDetails
			// 
			this.cmStatsDetails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuStatsDetailsColumns,
			this.toolStripSeparator4,
			this.mnuViewDetail,
			this.toolStripSeparator1,
			this.mnuFlag,
			this.toolStripSeparator2,
			this.mnuExcludeFromStatistics,
			this.mnuIncludeInStatistics,
			this.toolStripSeparator3,
			this.mnuRemoveConnectionView});
			this.cmStatsDetails.Name = "cmConnectionView";
			this.cmStatsDetails.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.cmStatsDetails.Size = new System.Drawing.Size(193, 160);
			this.cmStatsDetails.Opening += new System.ComponentModel.CancelEventHandler(this.cmStatsDetails_Opening);
			// 
			// mnuStatsDetailsColumns
			// 
			this.mnuStatsDetailsColumns.Name = "mnuStatsDetailsColumns";
			this.mnuStatsDetailsColumns.Size = new System.Drawing.Size(192, 22);
			this.mnuStatsDetailsColumns.Text = @"Columns";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(189, 6);
			// 
			// mnuViewDetail
			// 
			this.mnuViewDetail.Name = "mnuViewDetail";
			this.mnuViewDetail.Size = new System.Drawing.Size(192, 22);
			this.mnuViewDetail.Text = @"View detail";
			this.mnuViewDetail.Click += new System.EventHandler(this.mnuViewDetail_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(189, 6);
			// 
			// mnuFlag
			// 
			this.mnuFlag.Image = global::Daldevel.TcpSpy.Properties.Resources.Flag;
			this.mnuFlag.Name = "mnuFlag";
			this.mnuFlag.Size = new System.Drawing.Size(192, 22);
			this.mnuFlag.Text = @"Flag row";
			this.mnuFlag.Click += new System.EventHandler(this.mnuFlag_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(189, 6);
			// 
			// mnuExcludeFromStatistics
			// 
			this.mnuExcludeFromStatistics.Name = "mnuExcludeFromStatistics";
			this.mnuExcludeFromStatistics.Size = new System.Drawing.Size(192, 22);
			this.mnuExcludeFromStatistics.Text = @"Exclude from statistics";
			this.mnuExcludeFromStatistics.Click += new System.EventHandler(this.mnuExcludeFromStatistics_Click);
			// 
			// mnuIncludeInStatistics
			// 
			this.mnuIncludeInStatistics.Name = "mnuIncludeInStatistics";
			this.mnuIncludeInStatistics.Size = new System.Drawing.Size(192, 22);
			this.mnuIncludeInStatistics.Text = @"Include in statistics";
			this.mnuIncludeInStatistics.Click += new System.EventHandler(this.mnuIncludeInStatistics_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(189, 6);
			// 
			// mnuRemoveConnectionView
			// 
			this.mnuRemoveConnectionView.Image = global::Daldevel.TcpSpy.Properties.Resources.Clear;
			this.mnuRemoveConnectionView.Name = "mnuRemoveConnectionView";
			this.mnuRemoveConnectionView.Size = new System.Drawing.Size(192, 22);
			this.mnuRemoveConnectionView.Text = @"Remove row";
			this.mnuRemoveConnectionView.Click += new System.EventHandler(this.mnuRemoveConnectionView_Click);
			// 
			// tpWebContentInfos
			// 
			this.tpWebContentInfos.Controls.Add(this.splitContainer1);
			this.tpWebContentInfos.Location = new System.Drawing.Point(4, 4);
			this.tpWebContentInfos.Name = @"tpWebContentInfos";
			this.tpWebContentInfos.Padding = new System.Windows.Forms.Padding(3);
			this.tpWebContentInfos.Size = new System.Drawing.Size(590, 333);
			this.tpWebContentInfos.TabIndex = 4;
			this.tpWebContentInfos.Text = @"By Content Type";
			this.tpWebContentInfos.UseVisualStyleBackColor = true;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(3, 3);
			this.splitContainer1.Name = @"splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.dvWebContentInfos);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.dvWebContentInfoDetails);
			this.splitContainer1.Size = new System.Drawing.Size(584, 327);
			this.splitContainer1.SplitterDistance = 226;
			this.splitContainer1.TabIndex = 2;
			// 
			// dvWebContentInfos
			// 
			this.dvWebContentInfos.AllowUserToAddRows = false;
			this.dvWebContentInfos.AllowUserToDeleteRows = false;
			this.dvWebContentInfos.AllowUserToOrderColumns = true;
			this.dvWebContentInfos.AllowUserToResizeRows = false;
			this.dvWebContentInfos.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvWebContentInfos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvWebContentInfos.ContextMenuStrip = this.cmStats;
			this.dvWebContentInfos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvWebContentInfos.Location = new System.Drawing.Point(0, 0);
			this.dvWebContentInfos.MultiSelect = false;
			this.dvWebContentInfos.Name = "dvWebContentInfos";
			this.dvWebContentInfos.ReadOnly = true;
			this.dvWebContentInfos.RowHeadersVisible = false;
			this.dvWebContentInfos.RowHeadersWidth = 32;
			this.dvWebContentInfos.RowTemplate.Height = 18;
			this.dvWebContentInfos.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvWebContentInfos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvWebContentInfos.ShowCellErrors = false;
			this.dvWebContentInfos.ShowCellToolTips = false;
			this.dvWebContentInfos.ShowEditingIcon = false;
			this.dvWebContentInfos.ShowRowErrors = false;
			this.dvWebContentInfos.Size = new System.Drawing.Size(584, 226);
			this.dvWebContentInfos.TabIndex = 0;
			this.dvWebContentInfos.CurrentCellChanged += new System.EventHandler(this.dvWebContentInfos_CurrentCellChanged);
			// 
			// dvWebContentInfoDetails
			// 
			this.dvWebContentInfoDetails.AllowUserToAddRows = false;
			this.dvWebContentInfoDetails.AllowUserToDeleteRows = false;
			this.dvWebContentInfoDetails.AllowUserToOrderColumns = true;
			this.dvWebContentInfoDetails.AllowUserToResizeRows = false;
			this.dvWebContentInfoDetails.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvWebContentInfoDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvWebContentInfoDetails.ContextMenuStrip = this.cmStatsDetails;
			this.dvWebContentInfoDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvWebContentInfoDetails.Location = new System.Drawing.Point(0, 0);
			this.dvWebContentInfoDetails.MultiSelect = false;
			this.dvWebContentInfoDetails.Name = "dvWebContentInfoDetails";
			this.dvWebContentInfoDetails.ReadOnly = true;
			this.dvWebContentInfoDetails.RowHeadersVisible = false;
			this.dvWebContentInfoDetails.RowHeadersWidth = 32;
			this.dvWebContentInfoDetails.RowTemplate.Height = 18;
			this.dvWebContentInfoDetails.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvWebContentInfoDetails.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvWebContentInfoDetails.ShowCellErrors = false;
			this.dvWebContentInfoDetails.ShowCellToolTips = false;
			this.dvWebContentInfoDetails.ShowEditingIcon = false;
			this.dvWebContentInfoDetails.ShowRowErrors = false;
			this.dvWebContentInfoDetails.Size = new System.Drawing.Size(584, 97);
			this.dvWebContentInfoDetails.TabIndex = 1;
			this.dvWebContentInfoDetails.DoubleClick += new System.EventHandler(this.dvWebContentInfoDetails_DoubleClick);
			// 
			// tpWebUrlInfos
			// 
			this.tpWebUrlInfos.Controls.Add(this.splitContainer2);
			this.tpWebUrlInfos.Location = new System.Drawing.Point(4, 4);
			this.tpWebUrlInfos.Name = @"tpWebUrlInfos";
			this.tpWebUrlInfos.Padding = new System.Windows.Forms.Padding(3);
			this.tpWebUrlInfos.Size = new System.Drawing.Size(590, 333);
			this.tpWebUrlInfos.TabIndex = 5;
			this.tpWebUrlInfos.Text = @"By Url";
			this.tpWebUrlInfos.UseVisualStyleBackColor = true;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(3, 3);
			this.splitContainer2.Name = @"splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.dvWebUrlInfos);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.dvWebUrlInfoDetails);
			this.splitContainer2.Size = new System.Drawing.Size(584, 327);
			this.splitContainer2.SplitterDistance = 226;
			this.splitContainer2.TabIndex = 2;
			// 
			// dvWebUrlInfos
			// 
			this.dvWebUrlInfos.AllowUserToAddRows = false;
			this.dvWebUrlInfos.AllowUserToDeleteRows = false;
			this.dvWebUrlInfos.AllowUserToOrderColumns = true;
			this.dvWebUrlInfos.AllowUserToResizeRows = false;
			this.dvWebUrlInfos.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvWebUrlInfos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvWebUrlInfos.ContextMenuStrip = this.cmStats;
			this.dvWebUrlInfos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvWebUrlInfos.Location = new System.Drawing.Point(0, 0);
			this.dvWebUrlInfos.MultiSelect = false;
			this.dvWebUrlInfos.Name = "dvWebUrlInfos";
			this.dvWebUrlInfos.ReadOnly = true;
			this.dvWebUrlInfos.RowHeadersVisible = false;
			this.dvWebUrlInfos.RowHeadersWidth = 32;
			this.dvWebUrlInfos.RowTemplate.Height = 18;
			this.dvWebUrlInfos.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvWebUrlInfos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvWebUrlInfos.ShowCellErrors = false;
			this.dvWebUrlInfos.ShowCellToolTips = false;
			this.dvWebUrlInfos.ShowEditingIcon = false;
			this.dvWebUrlInfos.ShowRowErrors = false;
			this.dvWebUrlInfos.Size = new System.Drawing.Size(584, 226);
			this.dvWebUrlInfos.TabIndex = 0;
			this.dvWebUrlInfos.CurrentCellChanged += new System.EventHandler(this.dvWebUrlInfos_CurrentCellChanged);
			// 
			// dvWebUrlInfoDetails
			// 
			this.dvWebUrlInfoDetails.AllowUserToAddRows = false;
			this.dvWebUrlInfoDetails.AllowUserToDeleteRows = false;
			this.dvWebUrlInfoDetails.AllowUserToOrderColumns = true;
			this.dvWebUrlInfoDetails.AllowUserToResizeRows = false;
			this.dvWebUrlInfoDetails.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dvWebUrlInfoDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dvWebUrlInfoDetails.ContextMenuStrip = this.cmStatsDetails;
			this.dvWebUrlInfoDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dvWebUrlInfoDetails.Location = new System.Drawing.Point(0, 0);
			this.dvWebUrlInfoDetails.MultiSelect = false;
			this.dvWebUrlInfoDetails.Name = "dvWebUrlInfoDetails";
			this.dvWebUrlInfoDetails.ReadOnly = true;
			this.dvWebUrlInfoDetails.RowHeadersVisible = false;
			this.dvWebUrlInfoDetails.RowHeadersWidth = 32;
			this.dvWebUrlInfoDetails.RowTemplate.Height = 18;
			this.dvWebUrlInfoDetails.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dvWebUrlInfoDetails.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dvWebUrlInfoDetails.ShowCellErrors = false;
			this.dvWebUrlInfoDetails.ShowCellToolTips = false;
			this.dvWebUrlInfoDetails.ShowEditingIcon = false;
			this.dvWebUrlInfoDetails.ShowRowErrors = false;
			this.dvWebUrlInfoDetails.Size = new System.Drawing.Size(584, 97);
			this.dvWebUrlInfoDetails.TabIndex = 1;
			this.dvWebUrlInfoDetails.DoubleClick += new System.EventHandler(this.dvWebUrlInfoDetails_DoubleClick);
			// 
			// bsWebMethodInfos
			// 
			this.bsWebMethodInfos.DataSource = typeof(Daldevel.TcpSpy.Business.StatInfo);
			// 
			// bsWebMethodInfoDetails
			// 
			this.bsWebMethodInfoDetails.DataSource = typeof(Daldevel.TcpSpy.Business.ConnectionView);
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AllowUserToOrderColumns = true;
			this.dataGridView1.AllowUserToResizeRows = false;
			this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.ContextMenuStrip = this.cmStats;
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(0, 0);
			this.dataGridView1.MultiSelect = false;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.RowHeadersWidth = 32;
			this.dataGridView1.RowTemplate.Height = 18;
			this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.ShowCellErrors = false;
			this.dataGridView1.ShowCellToolTips = false;
			this.dataGridView1.ShowEditingIcon = false;
			this.dataGridView1.ShowRowErrors = false;
			this.dataGridView1.Size = new System.Drawing.Size(584, 226);
			this.dataGridView1.TabIndex = 0;
			// 
			// dataGridView2
			// 
			this.dataGridView2.AllowUserToAddRows = false;
			this.dataGridView2.AllowUserToDeleteRows = false;
			this.dataGridView2.AllowUserToOrderColumns = true;
			this.dataGridView2.AllowUserToResizeRows = false;
			this.dataGridView2.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView2.ContextMenuStrip = this.cmStatsDetails;
			this.dataGridView2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView2.Location = new System.Drawing.Point(0, 0);
			this.dataGridView2.MultiSelect = false;
			this.dataGridView2.Name = "dataGridView2";
			this.dataGridView2.ReadOnly = true;
			this.dataGridView2.RowHeadersVisible = false;
			this.dataGridView2.RowHeadersWidth = 32;
			this.dataGridView2.RowTemplate.Height = 18;
			this.dataGridView2.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView2.ShowCellErrors = false;
			this.dataGridView2.ShowCellToolTips = false;
			this.dataGridView2.ShowEditingIcon = false;
			this.dataGridView2.ShowRowErrors = false;
			this.dataGridView2.Size = new System.Drawing.Size(584, 97);
			this.dataGridView2.TabIndex = 1;
			// 
			// bsWebContentInfos
			// 
			this.bsWebContentInfos.DataSource = typeof(Daldevel.TcpSpy.Business.StatInfo);
			// 
			// bsWebContentInfoDetails
			// 
			this.bsWebContentInfoDetails.DataSource = typeof(Daldevel.TcpSpy.Business.ConnectionView);
			// 
			// bsWebUrlInfos
			// 
			this.bsWebUrlInfos.DataSource = typeof(Daldevel.TcpSpy.Business.ConnectionView);
			// 
			// bsWebUrlInfoDetails
			// 
			this.bsWebUrlInfoDetails.DataSource = typeof(Daldevel.TcpSpy.Business.StatInfo);
			// 
			// FreStatistics
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tcStats);
			this.Name = @"FreStatistics";
			this.Size = new System.Drawing.Size(598, 359);
			this.tcStats.ResumeLayout(false);
			this.tpSummary.ResumeLayout(false);
			this.tpSummary.PerformLayout();
			this.tpWebMethodInfos.ResumeLayout(false);
			this.splitContainer5.Panel1.ResumeLayout(false);
			this.splitContainer5.Panel2.ResumeLayout(false);
			this.splitContainer5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvWebMethodInfos)).EndInit();
			this.cmStats.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvWebMethodInfoDetails)).EndInit();
			this.cmStatsDetails.ResumeLayout(false);
			this.tpWebContentInfos.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvWebContentInfos)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dvWebContentInfoDetails)).EndInit();
			this.tpWebUrlInfos.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dvWebUrlInfos)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dvWebUrlInfoDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebMethodInfos)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebMethodInfoDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebContentInfos)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebContentInfoDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebUrlInfos)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsWebUrlInfoDetails)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
