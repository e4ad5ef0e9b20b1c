/*
 * Shows statistics for one ProfileSession. A Summary tab holds session counters and a pie chart.
 * Three more tabs each pair a master grid of StatInfo groups, built by web method, content type or
 * URL, with a details grid that lists the selected group's Calls. Assigning CurrentSession binds
 * the three group lists, and each master grid's CurrentCellChanged handler rebinds its details
 * grid. The details context menu acts on the current details row through ProfileSession methods.
 * RefreshChart rebuilds the pie from the two combo boxes, and LoadOptions and SaveOptions move
 * grid column layouts to and from Core.Options.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Frames
{
	public partial class FreStatistics : FreBase
	{
		/// <summary>
		/// Upper limit on pie slices: the seven largest groups get their own slice, and an eighth
		/// slice sums all the rest.
		/// </summary>
		const int MAX_PIE = 8;
		/// <summary>
		/// These three values follow the item order of cbChartType ("By Web Method", "By Content
		/// Type", "By Url").
		/// </summary>
		const int TYPE_WEB_METHOD = 0;
		const int TYPE_WEB_CONTENT = 1;
		const int TYPE_WEB_URL = 2;

		/// <summary>
		/// Backing field for CurrentSession; only the property setter assigns it, so the binding
		/// sources get rebound on every change.
		/// </summary>
		ProfileSession fCurrentSession;
		/// <summary>
		/// Slice colours indexed by slice position, all at alpha 100; RefreshChart reads only
		/// indices 0 to MAX_PIE - 1, so 8 of the 10 entries.
		/// </summary>
		Color[] fColor = new Color[] {
			Color.FromArgb(100, Color.Blue),
			Color.FromArgb(100, Color.Red),
			Color.FromArgb(100, Color.Green),
			Color.FromArgb(100, Color.Yellow),
			Color.FromArgb(100, Color.Brown),
			Color.FromArgb(100, Color.Gray),
			Color.FromArgb(100, Color.Orange),
			Color.FromArgb(100, Color.Fuchsia),
			Color.FromArgb(100, Color.Navy),
			Color.FromArgb(100, Color.Purple)
		};


		#region Constructor
		public FreStatistics()
			: base()
		{
		}
		#endregion


		#region Mouse handlers
		/// <summary>
		/// The refresh button also updates the summary counters, which the combo box handlers leave
		/// alone.
		/// </summary>
		private void butRefresh_Click(object sender, EventArgs e)
		{
			RefreshChart();
			SetControlStates();
		}

		private void cbChartType_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshChart();
		}

		private void cbChartGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshChart();
		}

		/// <summary>
		/// One menu serves all three details grids, so items are enabled from the current row of
		/// whichever details grid belongs to the selected tab; on the Summary tab there is none and
		/// everything is disabled.
		/// </summary>
		private void cmStatsDetails_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ConnectionView cv = CurrentConnectionView;

			this.mnuRemoveConnectionView.Enabled = (cv != null);
			this.mnuIncludeInStatistics.Enabled = ((cv != null) && (cv.Excluded));
			this.mnuExcludeFromStatistics.Enabled = ((cv != null) && (!cv.Excluded));
			this.mnuFlag.Enabled = (cv != null);

			// The flag item toggles, so its caption tells which way the next click will go.
			if ((cv == null) || (!cv.Flagged))
			{
				this.mnuFlag.Text = "Add flag";
			}
			else
			{
				this.mnuFlag.Text = "Remove flag";
			}
		}

		/// <summary>
		/// Clear and the CurrentSession setter call this with null arguments, so it reads only the
		/// grid's own state. A missing row or a row not bound to a StatInfo empties the details.
		/// </summary>
		private void dvWebContentInfos_CurrentCellChanged(object sender, EventArgs e)
		{
			if ((dvWebContentInfos.CurrentRow == null) || (!(dvWebContentInfos.CurrentRow.DataBoundItem is StatInfo)))
			{
				this.bsWebContentInfoDetails.DataSource = null;
				return;
			}

			StatInfo si = dvWebContentInfos.CurrentRow.DataBoundItem as StatInfo;

			bsWebContentInfoDetails.DataSource = si.Calls;
			// Mono maps the columns to the properties of the list the grid has when it binds, and
			// not again when the list changes (calls are requests, listed in another order).
			dvWebContentInfoDetails.DataSource = null;
			dvWebContentInfoDetails.DataSource = bsWebContentInfoDetails;
		}

		/// <summary>
		/// A double click does the same as the "View detail" menu item.
		/// </summary>
		private void dvWebContentInfoDetails_DoubleClick(object sender, EventArgs e)
		{
			mnuViewDetail_Click(null, EventArgs.Empty);
		}

		/// <summary>
		/// Same steps as the content-type handler, for the web method tab.
		/// </summary>
		private void dvWebMethodInfos_CurrentCellChanged(object sender, EventArgs e)
		{
			if ((dvWebMethodInfos.CurrentRow == null) || (!(dvWebMethodInfos.CurrentRow.DataBoundItem is StatInfo)))
			{
				this.bsWebMethodInfoDetails.DataSource = null;
				return;
			}

			StatInfo si = dvWebMethodInfos.CurrentRow.DataBoundItem as StatInfo;

			bsWebMethodInfoDetails.DataSource = si.Calls;
			dvWebMethodInfoDetails.DataSource = null;
			dvWebMethodInfoDetails.DataSource = bsWebMethodInfoDetails;
		}

		private void dvWebMethodInfoDetails_DoubleClick(object sender, EventArgs e)
		{
			mnuViewDetail_Click(null, EventArgs.Empty);
		}

		/// <summary>
		/// Same steps as the content-type handler, for the URL tab.
		/// </summary>
		private void dvWebUrlInfos_CurrentCellChanged(object sender, EventArgs e)
		{
			if ((dvWebUrlInfos.CurrentRow == null) || (!(dvWebUrlInfos.CurrentRow.DataBoundItem is StatInfo)))
			{
				this.bsWebUrlInfoDetails.DataSource = null;
				return;
			}

			StatInfo si = dvWebUrlInfos.CurrentRow.DataBoundItem as StatInfo;

			bsWebUrlInfoDetails.DataSource = si.Calls;
			dvWebUrlInfoDetails.DataSource = null;
			dvWebUrlInfoDetails.DataSource = bsWebUrlInfoDetails;
		}

		private void dvWebUrlInfoDetails_DoubleClick(object sender, EventArgs e)
		{
			mnuViewDetail_Click(null, EventArgs.Empty);
		}

		/// <summary>
		/// Parameters are taken in reverse (y, x), so List.Sort orders groups from largest to
		/// smallest by the measure chosen in cbChartGroup, and null entries sort after all others.
		/// Any group index other than 0, 1 or 2 falls through to CallCount.
		/// </summary>
		private int CompareStatInfo(StatInfo y, StatInfo x)
		{
			if (x == null)
			{
				if (y == null)
					return 0;
				else
					return -1;
			}
			else
			{
				if (y == null)
					return 1;
			}

			if (cbChartGroup.SelectedIndex == 0)
			{
				return x.TotalDuration.CompareTo(y.TotalDuration);
			}
			else if (cbChartGroup.SelectedIndex == 1)
			{
				return x.TotalBytesReceived.CompareTo(y.TotalBytesReceived);
			}
			else if (cbChartGroup.SelectedIndex == 2)
			{
				return x.TotalBytesSent.CompareTo(y.TotalBytesSent);
			}
			else
			{
				return x.CallCount.CompareTo(y.CallCount);
			}
		}

		/// <summary>
		/// The current details row must be a RequestConnectionView. The main view switches to the
		/// inspectors only when they report that the request was found and selected.
		/// </summary>
		private void mnuViewDetail_Click(object sender, EventArgs e)
		{
			if (CurrentConnectionViewDetail == null)
			{
				return;
			}

			if (Core.FrmMain.FreInspectors.SelectRequest(CurrentConnectionViewDetail.RequestID) == true)
			{
				Daldevel.TcpSpy.Manager.Core.View = UIView.Inspectors;
			}
		}

		/// <summary>
		/// Example: with 10 groups sorted by duration, slices 0 to 6 are the top seven and slice 7,
		/// "[...]", holds the sum of groups 7 to 9. With 5 groups there are 5 slices and no
		/// "[...]". With none, the chart gets empty arrays.
		/// </summary>
		private void RefreshChart()
		{
			// The combo boxes can fire before any session is assigned; with no session the chart
			// keeps its previous data.
			if (CurrentSession == null)
			{
				return;
			}

			List<StatInfo> siList = new List<StatInfo>();

			List<Decimal> value = new List<decimal>();
			List<Color> color = new List<Color>();
			List<string> category = new List<string>();
			List<string> toolTip = new List<string>();
			List<float> pullOut = new List<float>();

			if (cbChartType.SelectedIndex == TYPE_WEB_METHOD)
			{
				siList.AddRange(CurrentSession.WebMethodRequestInfoList);
			}
			else if (cbChartType.SelectedIndex == TYPE_WEB_CONTENT)
			{
				siList.AddRange(CurrentSession.WebContentInfoList);
			}
			else if (cbChartType.SelectedIndex == TYPE_WEB_URL)
			{
				siList.AddRange(CurrentSession.WebUrlInfoList);
			}
			else
			{
				// Reached when cbChartType has no selection (index -1), but only while a session
				// is set.
				throw new TcpSpyException("Invalid chart type");
			}

			// Sorting first is what lets the top MAX_PIE - 1 entries become the named slices.
			siList.Sort(CompareStatInfo);

			// Leaves the last slot for the "[...]" slice.
			int maxChart = Math.Min(siList.Count, MAX_PIE - 1);
			Decimal total = 0;

			for (int i = 0; i < maxChart; i++)
			{
				if (cbChartGroup.SelectedIndex == 0)
				{
					value.Add(siList[i].TotalDuration);
				}
				else if (cbChartGroup.SelectedIndex == 1)
				{
					value.Add(siList[i].TotalBytesReceived);
				}
				else if (cbChartGroup.SelectedIndex == 2)
				{
					value.Add(siList[i].TotalBytesSent);
				}
				else
				{
					value.Add(siList[i].CallCount);
				}

				// value[i] holds the same measure that the sort used, so total sums the shown
				// slices.
				total += value[i];

				color.Add(fColor[i]);
				category.Add(siList[i].StatName);
				pullOut.Add(0.05f);
			}

			// Only when there are more groups than named slices: the new entry lands at index
			// MAX_PIE - 1 because exactly MAX_PIE - 1 values were added before it.
			if (siList.Count > (MAX_PIE - 1))
			{
				value.Add(0);

				color.Add(fColor[MAX_PIE - 1]);
				category.Add("[...]");
				pullOut.Add(0.05f);

				for (int i = (MAX_PIE - 1); i < siList.Count; i++)
				{
					if (cbChartGroup.SelectedIndex == 0)
					{
						value[MAX_PIE - 1] = value[MAX_PIE - 1] + siList[i].TotalDuration;
					}
					else if (cbChartGroup.SelectedIndex == 1)
					{
						value[MAX_PIE - 1] = value[MAX_PIE - 1] + siList[i].TotalBytesReceived;
					}
					else if (cbChartGroup.SelectedIndex == 2)
					{
						value[MAX_PIE - 1] = value[MAX_PIE - 1] + siList[i].TotalBytesSent;
					}
					else
					{
						value[MAX_PIE - 1] = value[MAX_PIE - 1] + siList[i].CallCount;
					}
				}

				total += value[MAX_PIE - 1];
			}

			// Dividing by 100 here turns each value/total below straight into a percentage. For
			// example, a total of 2000 becomes 20, so a slice of 500 shows 25.00 %. When every
			// value is 0, each slice shows 0.00 %.
			total = total == 0 ? 1 : total / 100;

			// Tooltips divide by the reduced total, so each percentage is relative to the sum of
			// all groups, including the "[...]" ones.
			for (int i = 0; i < maxChart; i++)
			{
				if (cbChartGroup.SelectedIndex == 0)
				{
					toolTip.Add(string.Format(@"{2} - {0} ms ({1} %)", siList[i].TotalDuration.ToString(), (siList[i].TotalDuration / total).ToString("f2"), category[i]));
				}
				else if (cbChartGroup.SelectedIndex == 1)
				{
					toolTip.Add(string.Format(@"{2} - {0} bytes ({1} %)", siList[i].TotalBytesReceived.ToString(), (siList[i].TotalBytesReceived / total).ToString("f2"), category[i]));
				}
				else if (cbChartGroup.SelectedIndex == 2)
				{
					toolTip.Add(string.Format(@"{2} - {0} bytes ({1} %)", siList[i].TotalBytesSent.ToString(), (siList[i].TotalBytesSent / total).ToString("f2"), category[i]));
				}
				else
				{
					// The cast makes the division decimal, so the percentage keeps its two
					// decimals.
					toolTip.Add(string.Format(@"{2} - {0} calls ({1} %)", siList[i].CallCount.ToString(), ((decimal)siList[i].CallCount / total).ToString("f2"), category[i]));
				}
			}

			if (siList.Count > (MAX_PIE - 1))
			{
				if (cbChartGroup.SelectedIndex == 0)
				{
					toolTip.Add(string.Format(@"{2} - {0} ms ({1} %)", value[MAX_PIE - 1].ToString(), (value[MAX_PIE - 1] / total).ToString("f2"), category[MAX_PIE - 1]));
				}
				else if (cbChartGroup.SelectedIndex == 1)
				{
					toolTip.Add(string.Format(@"{2} - {0} bytes ({1} %)", value[MAX_PIE - 1].ToString(), (value[MAX_PIE - 1] / total).ToString("f2"), category[MAX_PIE - 1]));
				}
				else if (cbChartGroup.SelectedIndex == 2)
				{
					toolTip.Add(string.Format(@"{2} - {0} bytes ({1} %)", value[MAX_PIE - 1].ToString(), (value[MAX_PIE - 1] / total).ToString("f2"), category[MAX_PIE - 1]));
				}
				else
				{
					toolTip.Add(string.Format(@"{2} - {0} calls ({1} %)", value[MAX_PIE - 1].ToString(), (value[MAX_PIE - 1] / total).ToString("f2"), category[MAX_PIE - 1]));
				}
			}

			// Every array has the same length and order: one entry per slice, with "[...]" last
			// when present.
			this.Chart.Texts = category.ToArray();
			this.Chart.ToolTips = toolTip.ToArray();
			this.Chart.SliceRelativeDisplacements = pullOut.ToArray();
			this.Chart.Values = value.ToArray();
			this.Chart.Colors = color.ToArray();
		}
		#endregion


		#region Menus handlers
		/// <summary>
		/// Like Include and Remove below, this relies on cmStatsDetails_Opening having enabled the
		/// item only when a current details row exists.
		/// </summary>
		private void mnuExcludeFromStatistics_Click(object sender, EventArgs e)
		{
			CurrentSession.ExcludeConnectionView(CurrentConnectionView);
		}

		private void mnuFlag_Click(object sender, EventArgs e)
		{
			ConnectionView cv = CurrentConnectionView;

			// Marker rows are skipped, so they never change their flag state.
			if ((CurrentConnectionView == null) || (cv is MarkerConnectionView))
			{
				return;
			}

			cv.Flagged = !cv.Flagged;
		}

		private void mnuIncludeInStatistics_Click(object sender, EventArgs e)
		{
			CurrentSession.IncludeConnectionView(CurrentConnectionView);
		}

		private void mnuRemoveConnectionView_Click(object sender, EventArgs e)
		{
			CurrentSession.RemoveConnectionView(CurrentConnectionView);
		}
		#endregion


		#region FreBase
		/// <summary>
		/// Order matters: the designer's InitializeComponent creates the controls that every
		/// following line uses. After it, the grids are set up, the RowsRemoved events are wired,
		/// combo defaults are chosen and the pie look is fixed. Setting the combo indices raises
		/// SelectedIndexChanged, and those handlers call RefreshChart.
		/// </summary>
		protected override void DoInitializeComponent()
		{
			base.DoInitializeComponent();

			InitializeComponent();

			GuiHelper.InitializeDataGridView(dvWebContentInfos);
			GuiHelper.InitializeDataGridView(dvWebContentInfoDetails);
			GuiHelper.InitializeDataGridView(dvWebMethodInfos);
			GuiHelper.InitializeDataGridView(dvWebMethodInfoDetails);
			GuiHelper.InitializeDataGridView(dvWebUrlInfos);
			GuiHelper.InitializeDataGridView(dvWebUrlInfoDetails);

			// A group left without calls leaves its grid, and Mono then raises no
			// CurrentCellChanged for the row that becomes current: the details follow it all the
			// same.
			dvWebContentInfos.RowsRemoved += new DataGridViewRowsRemovedEventHandler(dvWebContentInfos_CurrentCellChanged);
			dvWebMethodInfos.RowsRemoved += new DataGridViewRowsRemovedEventHandler(dvWebMethodInfos_CurrentCellChanged);
			dvWebUrlInfos.RowsRemoved += new DataGridViewRowsRemovedEventHandler(dvWebUrlInfos_CurrentCellChanged);

			cbChartGroup.SelectedIndex = 0;
			cbChartType.SelectedIndex = 0;

			Chart.EdgeLineWidth = 1;
			Chart.EdgeColorType = System.Drawing.PieChart.EdgeColorType.DarkerThanSurface;
			Chart.ShadowStyle = System.Drawing.PieChart.ShadowStyle.GradualShadow;
			Chart.FitChart = false;
			Chart.InitialAngle = -30;
			Chart.LeftMargin = 10;
			Chart.RightMargin = 10;
			Chart.TopMargin = 10;
			Chart.BottomMargin = 10;
			Chart.SliceRelativeHeight = 0.2f;
		}

		/// <summary>
		/// Despite the name, this re-syncs each details grid with its master grid's current row.
		/// Details are emptied only where no StatInfo row is current.
		/// </summary>
		public void Clear()
		{
			dvWebContentInfos_CurrentCellChanged(null, null);
			dvWebMethodInfos_CurrentCellChanged(null, null);
			dvWebUrlInfos_CurrentCellChanged(null, null);
		}

		/// <summary>
		/// Each pair repeats the same steps for one tab: apply the saved column layout to the grid
		/// before binding it, then fill the column menus. The three master grids share
		/// mnuStatsColumns, and the three details grids share mnuStatsDetailsColumns.
		/// </summary>
		public override void LoadOptions()
		{
			GuiHelper.InitializeStatsDataGrid(dvWebContentInfos, Core.Options.WebContentDataGridInfos);
			dvWebContentInfos.DataSource = this.bsWebContentInfos;

			GuiHelper.InitializeConnectionViewDataGrid(dvWebContentInfoDetails, Core.Options.WebContentDetailsDataGridInfos);
			dvWebContentInfoDetails.DataSource = this.bsWebContentInfoDetails;

			GuiHelper.LoadVisibleColumnsInMenuStrip(dvWebContentInfos, mnuStatsColumns);
			GuiHelper.LoadVisibleColumnsInMenuStrip(dvWebContentInfoDetails, mnuStatsDetailsColumns);


			GuiHelper.InitializeStatsDataGrid(dvWebMethodInfos, Core.Options.WebMethodDataGridInfos);
			dvWebMethodInfos.DataSource = this.bsWebMethodInfos;

			GuiHelper.InitializeConnectionViewDataGrid(dvWebMethodInfoDetails, Core.Options.WebMethodDetailsDataGridInfos);
			dvWebMethodInfoDetails.DataSource = this.bsWebMethodInfoDetails;

			GuiHelper.LoadVisibleColumnsInMenuStrip(dvWebMethodInfos, mnuStatsColumns);
			GuiHelper.LoadVisibleColumnsInMenuStrip(dvWebMethodInfoDetails, mnuStatsDetailsColumns);


			GuiHelper.InitializeStatsDataGrid(dvWebUrlInfos, Core.Options.WebUrlDataGridInfos);
			dvWebUrlInfos.DataSource = this.bsWebUrlInfos;

			GuiHelper.InitializeConnectionViewDataGrid(dvWebUrlInfoDetails, Core.Options.WebUrlDetailsDataGridInfos);
			dvWebUrlInfoDetails.DataSource = this.bsWebUrlInfoDetails;

			GuiHelper.LoadVisibleColumnsInMenuStrip(dvWebUrlInfos, mnuStatsColumns);
			GuiHelper.LoadVisibleColumnsInMenuStrip(dvWebUrlInfoDetails, mnuStatsDetailsColumns);
		}

		/// <summary>
		/// Writes back the same six grid layouts that LoadOptions reads.
		/// </summary>
		public override void SaveOptions()
		{
			Core.Options.WebContentDataGridInfos.SaveFromGrid(dvWebContentInfos);
			Core.Options.WebContentDetailsDataGridInfos.SaveFromGrid(dvWebContentInfoDetails);
			Core.Options.WebMethodDataGridInfos.SaveFromGrid(dvWebMethodInfos);
			Core.Options.WebMethodDetailsDataGridInfos.SaveFromGrid(dvWebMethodInfoDetails);
			Core.Options.WebUrlDataGridInfos.SaveFromGrid(dvWebUrlInfos);
			Core.Options.WebUrlDetailsDataGridInfos.SaveFromGrid(dvWebUrlInfoDetails);
		}

		public override void SetControlStates()
		{
			// The frame is hidden but the stats view is current, so it is about to be shown by the
			// last line; the chart is rebuilt before it appears.
			if ((!Visible) && (Core.View == UIView.Stats))
			{
				RefreshChart();
			}

			if (CurrentSession == null)
			{
				lblConnectionCount.Text = "0";
				lblActiveConnection.Text = "0";
				lblRequestCount.Text = "0";
				lblTotalBytesIn.Text = "0 byte(s)";
				lblTotalBytesOut.Text = "0 byte(s)";
				lblTotalDuration.Text = "0 ms";
			}
			else
			{
				lblConnectionCount.Text = CurrentSession.Connections.Count.ToString();
				lblActiveConnection.Text = CurrentSession.ActiveConnections.Count.ToString();
				lblRequestCount.Text = CurrentSession.Requests.Count.ToString();
				// 1048576 bytes per MB; for example, 3145728 bytes shows as "3145728 byte(s) -
				// [3.00 MB]".
				lblTotalBytesIn.Text = string.Format(@"{0} byte(s) - [{1:f2} MB]", CurrentSession.SessionReceivedBytes, CurrentSession.SessionReceivedBytes / 1048576.0);
				lblTotalBytesOut.Text = string.Format(@"{0} byte(s) - [{1:f2} MB]", CurrentSession.SessionSentBytes, CurrentSession.SessionSentBytes / 1048576.0);
				// 60000 ms per minute; for example, 90000 ms shows as "90000 ms - [1.50 min]".
				lblTotalDuration.Text = string.Format(@"{0} ms - [{1:f2} min]", CurrentSession.SessionDuration, CurrentSession.SessionDuration / 60000.0);
			}

			Visible = Core.View == UIView.Stats;
		}
		#endregion


		#region Properties
		/// <summary>
		/// Current row of the details grid on the selected tab. Returns null on the Summary tab, on
		/// an empty grid, or when the row holds no ConnectionView.
		/// </summary>
		public ConnectionView CurrentConnectionView
		{
			get
			{
				DataGridView grid = null;

				if (tcStats.SelectedTab == tpWebContentInfos)
				{
					grid = dvWebContentInfoDetails;
				}
				else if (tcStats.SelectedTab == tpWebUrlInfos)
				{
					grid = dvWebUrlInfoDetails;
				}
				else if (tcStats.SelectedTab == tpWebMethodInfos)
				{
					grid = dvWebMethodInfoDetails;
				}
				else
				{
					return null;
				}

				if ((grid.Rows.Count == 0) || (grid.CurrentRow == null))
				{
					return null;
				}

				return grid.CurrentRow.DataBoundItem as ConnectionView;
			}
		}

		/// <summary>
		/// Same grid choice as CurrentConnectionView, but returns null unless the row is a
		/// RequestConnectionView, which is the kind mnuViewDetail_Click can find by RequestID.
		/// </summary>
		public RequestConnectionView CurrentConnectionViewDetail
		{
			get
			{
				DataGridView grid = null;

				if (tcStats.SelectedTab == tpWebContentInfos)
				{
					grid = dvWebContentInfoDetails;
				}
				else if (tcStats.SelectedTab == tpWebUrlInfos)
				{
					grid = dvWebUrlInfoDetails;
				}
				else if (tcStats.SelectedTab == tpWebMethodInfos)
				{
					grid = dvWebMethodInfoDetails;
				}
				else
				{
					return null;
				}

				if ((grid.Rows.Count == 0) || (grid.CurrentRow == null))
				{
					return null;
				}

				return grid.CurrentRow.DataBoundItem as RequestConnectionView;
			}
		}

		public ProfileSession CurrentSession
		{
			get
			{
				return fCurrentSession;
			}

			// After the master lists are rebound (or cleared for null), the three handlers run so
			// each details grid matches the row that is now current in its master grid.
			set
			{
				fCurrentSession = value;

				if (fCurrentSession != null)
				{
					bsWebContentInfos.DataSource = fCurrentSession.WebContentInfoList;

					if (fCurrentSession.WebMethodRequestInfoList.Count > fCurrentSession.WebMethodRequestInfoList.Count)
					{
						bsWebMethodInfos.DataSource = fCurrentSession.WebMethodRequestInfoList;
					}
					else
					{
						bsWebMethodInfos.DataSource = fCurrentSession.WebMethodRequestInfoList;
					}

					bsWebUrlInfos.DataSource = fCurrentSession.WebUrlInfoList;
				}
				else
				{
					bsWebContentInfos.DataSource = null;
					bsWebMethodInfos.DataSource = null;
					bsWebUrlInfos.DataSource = null;
				}

				dvWebContentInfos_CurrentCellChanged(null, null);
				dvWebMethodInfos_CurrentCellChanged(null, null);
				dvWebUrlInfos_CurrentCellChanged(null, null);
			}
		}
		#endregion

		/// <summary>
		/// components owns both context menus and all binding sources, since the designer created
		/// them with this container; disposing it releases them along with the frame.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
