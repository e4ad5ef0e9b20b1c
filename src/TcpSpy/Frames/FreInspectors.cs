/*
 * Shows a profile session's connections or requests in a grid bound through bsConnectionViews, and
 * loads the grid's current row into whichever inspector tab is selected. The
 * InspectorConnectionView property swaps the bound list between the session's active connections,
 * all connections and requests. SetControlStates then rebinds the grid, sets the refresh timer and
 * list-change notifications from the refresh mode, and updates the status counts and visible tabs.
 * Outside Auto mode, RefreshGrid only marks a refresh as pending in fNeedRefresh, and
 * timerRefresh_Tick later performs it as a forced refresh. BeginUpdate and EndUpdate nest through
 * a counter, and only the outermost EndUpdate recomputes which tab pages are visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Manager;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Forms;

namespace Daldevel.TcpSpy.Frames
{
    /// <summary>
    /// User control that lists a session's connections or requests in a grid and shows the current
    /// row in a set of inspector tabs. The grid's mode (active connections, all connections,
    /// detailed requests) is read from the session list bsConnectionViews is bound to, or from the
    /// options when there is no session.
    /// </summary>
    public class FreInspectors : FreBase
    {
        // Fields
        private int fUpdateCount = 0;
        /// <summary>
        /// Backing store for CurrentSession. It is null until a session is assigned, and
        /// InspectorConnectionView and RefreshCount fall back to option-based or zero values while
        /// it is null.
        /// </summary>
        private ProfileSession fCurrentSession;
        /// <summary>
        /// Set when a refresh was deferred because the refresh mode is not Auto.
        /// timerRefresh_Tick clears it after a forced refresh.
        /// </summary>
        private bool fNeedRefresh = false;
        /// <summary>
        /// Grid row index last loaded into the inspectors by a non-forced RefreshView, or -1 when
        /// there was no current cell. If the current cell moves from column 0 to column 3 of row 5,
        /// the index stays 5 and nothing is reloaded.
        /// </summary>
        private int fLastRow = -1;
        /// <summary>
        /// Created over tcView in DoInitializeComponent. Its indexer records per-page visibility
        /// and UpdateControl applies it, so SetVisibleTabPages and Navigate need it to exist first.
        /// </summary>
        private TabControlVisibleHelper fTabControlVisibleHelper;
        // Constructor
        public FreInspectors()
        {
        }
        /// <summary>
        /// Disposes the designer container, which owns the context menu, the binding source and the
        /// timer because they were created with it, and then disposes the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        // Event handlers
        private void cmConnectionView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs each time the context menu opens, so every item's state follows the grid's
            // current row at that moment.
            ConnectionView lConnectionView = CurrentConnectionView;
            // True only when there is a current row and it is not one of the marker rows added by
            // InsertMarker; marker rows can only be removed.
            bool lProfileConnection = lConnectionView != null && !(lConnectionView is MarkerConnectionView) && !(lConnectionView is MarkerRequestConnectionView);
            mnuRemoveConnectionView.Enabled = lConnectionView != null;
            mnuIncludeInStatistics.Enabled = lProfileConnection && lConnectionView.Excluded;
            mnuExcludeFromStatistics.Enabled = lProfileConnection && !lConnectionView.Excluded;
            mnuFlag.Enabled = lProfileConnection;
            // Markers can be inserted only in the all-connections and requests modes, not in the
            // active-connections mode.
            mnuCMInsertMarker.Enabled = this.InspectorConnectionView == InspectorConnection.AllConnection || this.InspectorConnectionView == InspectorConnection.DetailledRequest;
            // With no current row the text reads "Add flag", but the item is then disabled because
            // lProfileConnection is false.
            if (lConnectionView == null || !lConnectionView.Flagged)
            {
                mnuFlag.Text = "Add flag";
            }
            else
            {
                mnuFlag.Text = "Remove flag";
            }
            // Resending and the two raw-data saves need a closed connection; the two request saves
            // accept a connection in any state.
            mnuResendRequest.Enabled = lProfileConnection && lConnectionView.Status == ConnectionStatus.Closed;
            mnuSave.Enabled = lProfileConnection;
            mnuSaveReceivedData.Enabled = lProfileConnection && lConnectionView.Status == ConnectionStatus.Closed;
            mnuSaveSentData.Enabled = lProfileConnection && lConnectionView.Status == ConnectionStatus.Closed;
            mnuSaveReceivedRequest.Enabled = lProfileConnection;
            mnuSaveSentRequest.Enabled = lProfileConnection;
        }
        /// <summary>
        /// In the active-connections mode, moving the current cell does not reload the inspectors.
        /// In the other two modes, RefreshView(false) reloads only when the row index changed.
        /// </summary>
        private void dvConnectionView_CurrentCellChanged(object sender, EventArgs e)
        {
            if (this.InspectorConnectionView == InspectorConnection.AllConnection || this.InspectorConnectionView == InspectorConnection.DetailledRequest)
            {
                RefreshView(false);
            }
        }
        private void dvConnectionView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The `as` cast yields null for a row bound to anything other than a ConnectionView.
            ConnectionView lConnectionView = dvConnectionView.Rows[e.RowIndex].DataBoundItem as ConnectionView;
            // Marker rows get the same light blue for text, background and both selection colours,
            // so they show as a plain band even while selected. The `is` tests are false for null,
            // so this branch runs safely before the null check.
            if (lConnectionView is MarkerConnectionView || lConnectionView is MarkerRequestConnectionView)
            {
                Color lMarkerColor = System.Drawing.Color.LightBlue;
                e.CellStyle.ForeColor = lMarkerColor;
                e.CellStyle.BackColor = lMarkerColor;
                e.CellStyle.SelectionBackColor = lMarkerColor;
                e.CellStyle.SelectionForeColor = lMarkerColor;
                return;
            }
            if (lConnectionView == null)
            {
                return;
            }
            // Only the three threshold columns are coloured; every other column keeps the grid's
            // default style.
            if (dvConnectionView.Columns[e.ColumnIndex].DataPropertyName != "BytesSent" && dvConnectionView.Columns[e.ColumnIndex].DataPropertyName != "BytesReceived" && dvConnectionView.Columns[e.ColumnIndex].DataPropertyName != "Duration")
            {
                return;
            }
            if (dvConnectionView.Columns[e.ColumnIndex].DataPropertyName == "BytesSent")
            {
                // A threshold of 0 turns the highlight off. For example, with SentDataTrigger
                // 1000, a BytesSent of 1500 is drawn in SentDataTriggerColor and 999 keeps the
                // default colour.
                if (Core.Options.SentDataTrigger > 0 && lConnectionView.BytesSent >= Core.Options.SentDataTrigger)
                {
                    e.CellStyle.ForeColor = Core.Options.SentDataTriggerColor;
                    return;
                }
            }
            else if (dvConnectionView.Columns[e.ColumnIndex].DataPropertyName == "BytesReceived")
            {
                if (Core.Options.ReceivedDataTrigger > 0 && lConnectionView.BytesReceived >= Core.Options.ReceivedDataTrigger)
                {
                    e.CellStyle.ForeColor = Core.Options.ReceivedDataTriggerColor;
                    return;
                }
            }
            else if (dvConnectionView.Columns[e.ColumnIndex].DataPropertyName == "Duration" && (Core.Options.DurationTrigger > 0 && lConnectionView.Duration >= Core.Options.DurationTrigger))
            {
                // The duration check mirrors the byte checks: the threshold must be positive and
                // is inclusive.
                e.CellStyle.ForeColor = Core.Options.DurationTriggerColor;
            }
        }
        // Private
        private string GetSaveFileName()
        {
            // Returns null when there is no current row, and the callers treat null or empty as
            // cancel. Otherwise the result is whatever GuiHelper.SaveFile returns for the .dat
            // filter.
            if (CurrentConnectionView == null)
            {
                return null;
            }
            // Analyse is called on the current view before any save handler reads its received,
            // sent or header data.
            CurrentConnectionView.Analyse();
            return GuiHelper.SaveFile("data (*.dat)|*.dat|All files (*.*)|*.*", "");
        }
        /// <summary>
        /// Only the inspector on the selected tab is loaded, with the current view (which may be
        /// null). Other tabs are loaded when tcView_SelectedIndexChanged fires as the user switches
        /// to them.
        /// </summary>
        private void LoadConnectionDataView()
        {
            if (tcView.SelectedTab == tpHeader)
            {
                FreHeaderInspector.LoadConnectionView(CurrentConnectionView);
                return;
            }
            if (tcView.SelectedTab == tpRaw)
            {
                FreRawInspector.LoadConnectionView(CurrentConnectionView);
                return;
            }
            if (tcView.SelectedTab == tpHex)
            {
                FreHexInspector.LoadConnectionView(CurrentConnectionView);
                return;
            }
            if (tcView.SelectedTab == tpDecompressed)
            {
                FreDecompressedInspector.LoadConnectionView(CurrentConnectionView);
                return;
            }
            if (tcView.SelectedTab == tpHtml)
            {
                FreHtmlInspector.LoadConnectionView(CurrentConnectionView);
                return;
            }
            if (tcView.SelectedTab == tpXml)
            {
                FreXmlInspector.LoadConnectionView(CurrentConnectionView);
                return;
            }
            if (tcView.SelectedTab == tpImage)
            {
                FreImageInspector.LoadConnectionView(CurrentConnectionView);
                return;
            }
            if (tcView.SelectedTab == tpDetails)
            {
                FreRequestInspector.LoadConnectionView(CurrentConnectionView);
                return;
            }
            if (tcView.SelectedTab == tpIE)
            {
                FreIEInspector.LoadConnectionView(CurrentConnectionView);
            }
        }
        private void mnuCloseConnection_Click(object sender, EventArgs e)
        {
            // The refresh is forced, so the selected inspector reloads even though the current row
            // has not changed.
            CurrentSession.ConnectionClosed(CurrentConnectionView);
            this.RefreshView(true);
        }
        private void mnuConnection_DropDownOpening(object sender, EventArgs e)
        {
            // The check marks come from the mode derived from the bound list, not from the saved
            // option.
            mnuViewActiveConnection.Checked = this.InspectorConnectionView == InspectorConnection.ActiveConnection;
            mnuViewAllConnection.Checked = this.InspectorConnectionView == InspectorConnection.AllConnection;
            mnuViewDetailledRequests.Checked = this.InspectorConnectionView == InspectorConnection.DetailledRequest;
        }
        private void mnuExcludeFromStatistics_Click(object sender, EventArgs e)
        {
            // Only the status counts are refreshed here; the grid itself is not refreshed.
            CurrentSession.ExcludeConnectionView(CurrentConnectionView);
            RefreshCount();
        }
        private void mnuFlag_Click(object sender, EventArgs e)
        {
            ConnectionView lConnectionView = CurrentConnectionView;
            if (CurrentConnectionView != null && !(lConnectionView is MarkerConnectionView))
            {
                lConnectionView.Flagged = !lConnectionView.Flagged;
                // Not forced. Outside Auto mode the refresh is left pending, and the flag shows at
                // the next forced refresh or, in Count mode, through the row's change event.
                RefreshGrid();
            }
        }
        private void mnuIncludeInStatistics_Click(object sender, EventArgs e)
        {
            CurrentSession.IncludeConnectionView(CurrentConnectionView);
            RefreshCount();
        }
        private void mnuInsertMarker_Click(object sender, EventArgs e)
        {
            InsertMarker();
        }
        private void mnuRemoveConnectionView_Click(object sender, EventArgs e)
        {
            // After the session removes the view, only the status counts are refreshed.
            CurrentSession.RemoveConnectionView(CurrentConnectionView);
            RefreshCount();
        }
        private void mnuResendRequest_Click(object sender, EventArgs e)
        {
            // The request text is the received headers followed by the received body, decoded with
            // the current encoding. BusinessHelper.ReSubmit sends it, and the request and result
            // are shown in a modal FrmRawData that the using block disposes.
            string lRequest = CurrentConnectionView.ReceivedHeaders + Core.Options.CurrentEncoding.GetString(CurrentConnectionView.Received);
            string lResult = BusinessHelper.ReSubmit(lRequest);
            using (FrmRawData f = new FrmRawData(lRequest, lResult))
            {
                f.ShowDialog();
            }
        }
        private void mnuSaveReceivedData_Click(object sender, EventArgs e)
        {
            string lFileName = GetSaveFileName();
            if (!string.IsNullOrEmpty(lFileName))
            {
                // Writes the received bytes unchanged.
                File.WriteAllBytes(lFileName, CurrentConnectionView.Received);
            }
        }
        private void mnuSaveReceivedRequest_Click(object sender, EventArgs e)
        {
            string lFileName = GetSaveFileName();
            if (!string.IsNullOrEmpty(lFileName))
            {
                // An analysed view is saved as text, headers then body. Otherwise the raw bytes
                // come from BusinessHelper.GetData over ReceivedData with arguments 0 and 0.
                if (CurrentConnectionView.Analysed)
                {
                    File.WriteAllText(lFileName, CurrentConnectionView.ReceivedHeaders + Core.Options.CurrentEncoding.GetString(CurrentConnectionView.Received));
                    return;
                }
                File.WriteAllBytes(lFileName, BusinessHelper.GetData(CurrentConnectionView.ReceivedData, 0, 0));
            }
        }
        private void mnuSaveSentData_Click(object sender, EventArgs e)
        {
            string lFileName = GetSaveFileName();
            if (!string.IsNullOrEmpty(lFileName))
            {
                // Writes the sent bytes unchanged.
                File.WriteAllBytes(lFileName, CurrentConnectionView.Sent);
            }
        }
        private void mnuSaveSentRequest_Click(object sender, EventArgs e)
        {
            string lFileName = GetSaveFileName();
            if (!string.IsNullOrEmpty(lFileName))
            {
                // Same choice as the received-request save, on the sent side: headers plus decoded
                // body as text when analysed, otherwise the bytes from GetData over SentData.
                if (CurrentConnectionView.Analysed)
                {
                    File.WriteAllText(lFileName, CurrentConnectionView.SentHeaders + Core.Options.CurrentEncoding.GetString(CurrentConnectionView.Sent));
                    return;
                }
                File.WriteAllBytes(lFileName, BusinessHelper.GetData(CurrentConnectionView.SentData, 0, 0));
            }
        }
        private void mnuViewActiveConnection_Click(object sender, EventArgs e)
        {
            // Setting the property rebinds the grid, saves the mode to the options and reapplies
            // the control states.
            this.InspectorConnectionView = InspectorConnection.ActiveConnection;
        }
        private void mnuViewAllConnection_Click(object sender, EventArgs e)
        {
            this.InspectorConnectionView = InspectorConnection.AllConnection;
        }
        private void mnuViewDetailledRequests_Click(object sender, EventArgs e)
        {
            this.InspectorConnectionView = InspectorConnection.DetailledRequest;
        }
        /// <summary>
        /// Public entry point for a non-forced refresh: it repaints at once in Auto mode and
        /// otherwise leaves the refresh pending for the timer.
        /// </summary>
        public void RefreshGrid()
        {
            this.RefreshGrid(false);
        }
        /// <summary>
        /// Runs inside BeginUpdate/EndUpdate, so the tab visibility is recomputed once at the end.
        /// For example, in Timer mode a call with false sets fNeedRefresh, and the next timer tick
        /// calls this method with true.
        /// </summary>
        private void RefreshGrid(bool aForce)
        {
            this.BeginUpdate();
            try
            {
                // Refreshes now only when forced or in Auto mode. Otherwise it just marks
                // the refresh as pending for the timer.
                if (aForce || Core.Options.RefreshMode == RefreshMode.Auto)
                {
                    fNeedRefresh = false;
                    if (aForce)
                    {
                        // Only a forced refresh makes the currency manager re-read the bound list.
                        // This picks up rows that were added while list-change notifications were
                        // off; an Auto-mode call just repaints the grid.
                        bsConnectionViews.CurrencyManager.Refresh();
                    }
                    dvConnectionView.Refresh();
                    RefreshCount();
                    ScrollToEnd();
                }
                else
                {
                    fNeedRefresh = true;
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }
        /// <summary>
        /// A forced call always reloads the selected inspector. With no current cell, fLastRow is
        /// reset to -1 and the inspector is loaded with a null view. Otherwise it reloads only when
        /// the current row index differs from fLastRow.
        /// </summary>
        private void RefreshView(bool aForceRefresh)
        {
            this.BeginUpdate();
            try
            {
                if (aForceRefresh)
                {
                    LoadConnectionDataView();
                }
                else if (dvConnectionView.CurrentCell == null)
                {
                    fLastRow = -1;
                    LoadConnectionDataView();
                }
                else if (dvConnectionView.CurrentCell.RowIndex != fLastRow)
                {
                    fLastRow = dvConnectionView.CurrentCell.RowIndex;
                    LoadConnectionDataView();
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }
        /// <summary>
        /// Analyse runs on the current view, if there is one, before the visibility rules are
        /// applied.
        /// </summary>
        private void SetVisibleTabPages()
        {
            if (CurrentConnectionView != null)
            {
                CurrentConnectionView.Analyse();
            }
            // The Decompressed, Hex, Image and Xml pages need the Pro edition and a current row.
            // Details is hidden in the requests mode, Header and Raw always show, Html needs a
            // WebSite profile, and the IE page is always hidden.
            fTabControlVisibleHelper[tpDecompressed] = Core.IsProEdition && CurrentConnectionView != null;
            fTabControlVisibleHelper[tpDetails] = this.InspectorConnectionView != InspectorConnection.DetailledRequest;
            fTabControlVisibleHelper[tpHeader] = true;
            fTabControlVisibleHelper[tpHex] = Core.IsProEdition && CurrentConnectionView != null;
            fTabControlVisibleHelper[tpHtml] = Core.Options.ProfileType == ProfileType.WebSite;
            fTabControlVisibleHelper[tpImage] = Core.IsProEdition && CurrentConnectionView != null;
            fTabControlVisibleHelper[tpRaw] = true;
            fTabControlVisibleHelper[tpXml] = Core.IsProEdition && CurrentConnectionView != null;
            fTabControlVisibleHelper[tpIE] = false;
            fTabControlVisibleHelper.UpdateControl();
        }
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            // The timer is stopped while the refresh runs and restarted in finally, so the next
            // interval counts from the end of this tick even if the refresh throws.
            timerRefresh.Enabled = false;
            try
            {
                if (fNeedRefresh)
                {
                    this.RefreshGrid(true);
                    fNeedRefresh = false;
                }
            }
            finally
            {
                // The interval is re-read from the options on every tick, so a changed refresh
                // interval takes effect from the next tick.
                timerRefresh.Interval = Core.Options.RefreshInterval;
                timerRefresh.Enabled = true;
            }
        }
        private void tcView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the current row into the inspector of the tab that has just been selected.
            LoadConnectionDataView();
        }
        // Protected
        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            this.InitializeComponent();
            dvConnectionView.DataSource = bsConnectionViews;
            GuiHelper.InitializeDataGridView(dvConnectionView);
            fTabControlVisibleHelper = new TabControlVisibleHelper(tcView);
            SetVisibleTabPages();
        }
        // Public
        public void BeginUpdate()
        {
            // fUpdateCount is the nesting depth. In RefreshAll it goes 0→1, rises to 2 and falls
            // back to 1 inside each nested call, and reaches 0 only at the final EndUpdate, so
            // SetVisibleTabPages runs once.
            fUpdateCount++;
        }
        public void EndUpdate()
        {
            fUpdateCount--;
            // Only the call that brings the count back to zero recomputes the visible tab pages.
            if (fUpdateCount == 0)
            {
                SetVisibleTabPages();
            }
        }
        public void InsertMarker()
        {
            // The marker goes to the requests list in the requests mode and to the all-connections
            // list in both other modes, and then SetControlStates refreshes counts and tabs.
            if (this.InspectorConnectionView == InspectorConnection.DetailledRequest)
            {
                CurrentSession.Requests.Add(new MarkerRequestConnectionView());
            }
            else
            {
                CurrentSession.Connections.Add(new MarkerConnectionView());
            }
            SetControlStates();
        }
        public override void LoadOptions()
        {
            // Options are pushed to the header, request and image inspectors only.
            FreHeaderInspector.LoadOptions();
            FreRequestInspector.LoadOptions();
            FreImageInspector.LoadOptions();
            // The columns are rebuilt from the saved grid layout and mirrored into the columns
            // menu before the grid is bound to bsConnectionViews again.
            GuiHelper.InitializeConnectionViewDataGrid(dvConnectionView, Core.Options.ConnectionViewDataGridInfos);
            GuiHelper.LoadVisibleColumnsInMenuStrip(dvConnectionView, mnuConnectionViewColumns);
            dvConnectionView.DataSource = bsConnectionViews;
            timerRefresh.Interval = Core.Options.RefreshInterval;
        }
        public void Navigate(Uri aUrl)
        {
            // The Html page is forced visible here. Any later outermost EndUpdate or
            // SetControlStates hides it again unless the profile type is WebSite.
            fTabControlVisibleHelper[tpHtml] = true;
            fTabControlVisibleHelper.UpdateControl();
            // If this changes the selected tab, tcView_SelectedIndexChanged first loads the
            // current row into the HTML inspector, and Navigate then runs after that load.
            tcView.SelectedTab = tpHtml;
            FreHtmlInspector.Navigate(aUrl);
        }
        public void RefreshCount()
        {
            // Layout is suspended so the three label changes lay out the strip only once.
            statusStrip.SuspendLayout();
            try
            {
                // Without a session, the labels show zeros and the count label is worded from the
                // option-based mode.
                if (CurrentSession == null)
                {
                    if (this.InspectorConnectionView == InspectorConnection.DetailledRequest)
                    {
                        lblCount.Text = "Requests: 0";
                    }
                    else
                    {
                        lblCount.Text = "Connections: 0";
                    }
                    lblReceivedTotal.Text = string.Format("Bytes in: {0}", 0);
                    lblSentTotal.Text = string.Format("Bytes out: {0}", 0);
                }
                else
                {
                    if (this.InspectorConnectionView == InspectorConnection.DetailledRequest)
                    {
                        // For example, a session with 12 requests in the requests mode shows
                        // "Requests: 12". The byte totals below are session-wide whichever list is
                        // shown.
                        lblCount.Text = "Requests: " + CurrentSession.Requests.Count.ToString();
                    }
                    else if (this.InspectorConnectionView == InspectorConnection.ActiveConnection)
                    {
                        lblCount.Text = "Connections: " + CurrentSession.ActiveConnections.Count.ToString();
                    }
                    else
                    {
                        lblCount.Text = "Connections: " + CurrentSession.Connections.Count.ToString();
                    }
                    lblReceivedTotal.Text = string.Format("Bytes in: {0}", CurrentSession.SessionReceivedBytes);
                    lblSentTotal.Text = string.Format("Bytes out: {0}", CurrentSession.SessionSentBytes);
                }
            }
            finally
            {
                statusStrip.ResumeLayout();
            }
        }
        /// <summary>
        /// Forces both the grid and the inspector reload and updates the counts, all inside one
        /// update so the tab pages are recomputed once.
        /// </summary>
        public void RefreshAll()
        {
            this.BeginUpdate();
            try
            {
                RefreshGrid(true);
                RefreshView(true);
                RefreshCount();
            }
            finally
            {
                this.EndUpdate();
            }
        }
        public override void SaveOptions()
        {
            // Only the request and image inspectors' options and the grid's column layout are
            // saved.
            FreRequestInspector.SaveOptions();
            FreImageInspector.SaveOptions();
            Core.Options.ConnectionViewDataGridInfos.SaveFromGrid(dvConnectionView);
        }
        public void ScrollToEnd()
        {
            // Does nothing unless the ScrollToEnd option is on and the grid has at least one row.
            if (Core.Options.ScrollToEnd && dvConnectionView.Rows.Count > 0)
            {
                dvConnectionView.FirstDisplayedScrollingRowIndex = dvConnectionView.Rows.Count - 1;
                // Mono's setter only stores the index: its grid follows its scroll bar's Scroll
                // event, which moves the view and leaves the current row as it is.
                ScrollBar lScrollBar = (ScrollBar)typeof(DataGridView).GetProperty("VerticalScrollBar",
                    BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dvConnectionView, null);
                // The highest value a scroll bar can reach is Maximum − LargeChange + 1. For
                // example, Minimum 0, Maximum 99 and LargeChange 10 give 90, while Maximum 5 with
                // LargeChange 20 gives −14, which the Max clamps to 0.
                lScrollBar.Value = Math.Max(lScrollBar.Minimum, lScrollBar.Maximum - lScrollBar.LargeChange + 1);
                // The non-public OnScroll is invoked through reflection with an EndScroll event at
                // the new value, so that the grid reacts to it.
                typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lScrollBar,
                    new object[] { new ScrollEventArgs(ScrollEventType.EndScroll, lScrollBar.Value) });
            }
        }
        public bool SelectConnection(Guid aConnectionID)
        {
            // Switches to the all-connections mode first, which rebinds the grid, and then scans
            // the rows in order.
            mnuViewAllConnection_Click(null, EventArgs.Empty);
            foreach (DataGridViewRow lDataGridRow in dvConnectionView.Rows)
            {
                // Returns true at the first row whose ConnectionID matches and false if none does.
                // The first cell is marked selected, but CurrentCell is not set.
                if (((ConnectionView)lDataGridRow.DataBoundItem).ConnectionID == aConnectionID)
                {
                    dvConnectionView.ClearSelection();
                    lDataGridRow.Cells[0].Selected = true;
                    return true;
                }
            }
            
            return false;
        }
        public bool SelectRequest(Guid aRequestID)
        {
            // Switches to the requests mode and then scans the rows for the first RequestID match,
            // returning false if none matches.
            mnuViewDetailledRequests_Click(null, EventArgs.Empty);
            foreach (DataGridViewRow row in dvConnectionView.Rows)
            {
                if (((RequestConnectionView)row.DataBoundItem).RequestID == aRequestID)
                {
                    dvConnectionView.ClearSelection();
                    // Setting CurrentCell moves the current row, and CurrentCellChanged then
                    // reloads the inspectors for it.
                    dvConnectionView.CurrentCell = row.Cells[0];
                    return true;
                }
            }
            return false;
        }
        public override void SetControlStates()
        {
            // The frame is visible only while the core view is Inspectors.
            this.Visible = Core.View == UIView.Inspectors;
            // The grid is bound only for the None and Both log types; for any other log type it is
            // unbound and shows no rows.
            if (Core.Options.CurrentLogType == LogType.None || Core.Options.CurrentLogType == LogType.Both)
            {
                // The data source is reassigned only when it differs, so an already-bound grid is
                // not rebound on every call.
                if (dvConnectionView.DataSource != bsConnectionViews)
                {
                    dvConnectionView.DataSource = bsConnectionViews;
                }
            }
            else
            {
                dvConnectionView.DataSource = null;
            }
            FreHeaderInspector.SetControlStates();
            FreRawInspector.SetControlStates();
            FreHexInspector.SetControlStates();
            FreDecompressedInspector.SetControlStates();
            FreHtmlInspector.SetControlStates();
            FreXmlInspector.SetControlStates();
            FreImageInspector.SetControlStates();
            FreRequestInspector.SetControlStates();
            FreIEInspector.SetControlStates();
            // The timer runs only in Timer mode.
            timerRefresh.Enabled = Core.Options.RefreshMode == RefreshMode.Timer;
            // List-change notifications are on only in the Auto and Count modes. In other
            // modes the grid is updated by forced refreshes, such as the timer's. This applies
            // only when the bound list is a BindingList<ConnectionView>.
            if (bsConnectionViews.DataSource is BindingList<ConnectionView>)
            {
                // The flag and the binding reset change only when the mode actually switches
                // notifications on or off.
                if (bsConnectionViews.RaiseListChangedEvents != (Core.Options.RefreshMode == RefreshMode.Auto || Core.Options.RefreshMode == RefreshMode.Count))
                {
                    bsConnectionViews.RaiseListChangedEvents = (Core.Options.RefreshMode == RefreshMode.Auto || Core.Options.RefreshMode == RefreshMode.Count);
                    // Back in Auto or Count the grid first catches up with the rows added
                    // meanwhile.
                    bsConnectionViews.ResetBindings(false);
                }
            }
            // The resend item, its separator and the view-mode drop-down show only in the Pro
            // edition.
            mnuResendRequest.Visible = Core.IsProEdition;
            sepResendRequest.Visible = Core.IsProEdition;
            mnuConnection.Visible = Core.IsProEdition;
            // Only the monitoring session's frame names the monitoring tab.
            if (CurrentSession == Core.MonitoringSession)
            {
                if (this.InspectorConnectionView == InspectorConnection.ActiveConnection)
                {
                    Core.FrmMain.MonitoringTabText = "Monitoring - active connections";
                }
                else if (this.InspectorConnectionView == InspectorConnection.AllConnection)
                {
                    Core.FrmMain.MonitoringTabText = "Monitoring - all connections";
                }
                else
                {
                    Core.FrmMain.MonitoringTabText = "Monitoring - detailled requests";
                }
            }
            // For the monitoring session with file logging, the grid and inspectors are hidden and
            // the "No data available" panel is shown instead.
            bool lNoData = (CurrentSession == Core.MonitoringSession && Core.Options.CurrentLogType == LogType.File);
            pnlDataNotAvailable.Visible = lNoData;
            spConnections.Visible = !lNoData;
            // Counts and tab visibility are refreshed last, after the binding and the mode are
            // settled.
            RefreshCount();
            SetVisibleTabPages();
        }
        // Properties
        public InspectorConnection InspectorConnectionView
        {
            // With a session, the mode is found by comparing the bound list by reference with the
            // session's two connection lists; any other bound list counts as the requests mode.
            // Without a session, the mode comes from the saved option.
            get
            {
                if (CurrentSession == null)
                {
                    return Core.Options.InspectorConnectionView;
                }
                else if (this.bsConnectionViews.DataSource == CurrentSession.ActiveConnections)
                {
                    return InspectorConnection.ActiveConnection;
                }
                else if (this.bsConnectionViews.DataSource == CurrentSession.Connections)
                {
                    return InspectorConnection.AllConnection;
                }
                return InspectorConnection.DetailledRequest;
            }
            // CurrentSession must be set, because its lists are read directly. The update wrapper
            // makes the tab pages be recomputed once, after SetControlStates.
            set
            {
                this.BeginUpdate();
                try
                {
                    // Unbound before the list is swapped: Mono's grid fails on a shorter list while
                    // bound. It also maps the columns to the properties of the views listed when it
                    // binds (a request lists its own first): SetControlStates binds it again.
                    dvConnectionView.DataSource = null;
                    if (value == InspectorConnection.ActiveConnection)
                    {
                        bsConnectionViews.DataSource = CurrentSession.ActiveConnections;
                    }
                    else if (value == InspectorConnection.AllConnection)
                    {
                        bsConnectionViews.DataSource = CurrentSession.Connections;
                    }
                    else
                    {
                        bsConnectionViews.DataSource = CurrentSession.Requests;
                    }
                    // Saving the mode lets the CurrentSession setter bind the next session in the
                    // same mode.
                    Core.Options.InspectorConnectionView = value;
                    SetControlStates();
                }
                finally
                {
                    this.EndUpdate();
                }
            }
        }
        public ConnectionView CurrentConnectionView
        {
            get
            {
                // Null when the grid has no rows, has no current row, or the current row's item is
                // not a ConnectionView.
                if (dvConnectionView.Rows.Count == 0 || dvConnectionView.CurrentRow == null)
                {
                    return null;
                }
                return dvConnectionView.CurrentRow.DataBoundItem as ConnectionView;
            }
        }
        public ProfileSession CurrentSession
        {
            get
            {
                return fCurrentSession;
            }
            // The value must not be null because its lists are read directly. The list is chosen
            // from the saved mode; if the option matches none of the three modes, the previous
            // data source stays bound. SetControlStates then binds the grid and updates the UI.
            set
            {
                fCurrentSession = value;
                if (Core.Options.InspectorConnectionView == InspectorConnection.ActiveConnection)
                {
                    bsConnectionViews.DataSource = fCurrentSession.ActiveConnections;
                }
                else if (Core.Options.InspectorConnectionView == InspectorConnection.AllConnection)
                {
                    bsConnectionViews.DataSource = fCurrentSession.Connections;
                }
                else if (Core.Options.InspectorConnectionView == InspectorConnection.DetailledRequest)
                {
                    bsConnectionViews.DataSource = fCurrentSession.Requests;
                }
                SetControlStates();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the grid, context menu, status strip, tab pages and their inspectors. The timer's
        /// interval and enabled state are left to LoadOptions, timerRefresh_Tick and
        /// SetControlStates.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.spConnections = new System.Windows.Forms.SplitContainer();
            this.dvConnectionView = new System.Windows.Forms.DataGridView();
            this.cmConnectionView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuConnectionViewColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCMInsertMarker = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFlag = new System.Windows.Forms.ToolStripMenuItem();
            this.sepResendRequest = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCloseConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuResendRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExcludeFromStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuIncludeInStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRemoveConnectionView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveReceivedData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveReceivedRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSaveSentData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveSentRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.mnuConnection = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuViewAllConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewActiveConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewDetailledRequests = new System.Windows.Forms.ToolStripMenuItem();
            this.lblCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblReceivedTotal = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSentTotal = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tcView = new System.Windows.Forms.TabControl();
            this.tpHtml = new System.Windows.Forms.TabPage();
            this.FreHtmlInspector = new Daldevel.TcpSpy.Frames.Inspectors.FreHtmlInspector();
            this.tpHeader = new System.Windows.Forms.TabPage();
            this.FreHeaderInspector = new Daldevel.TcpSpy.Frames.Inspectors.FreHeaderInspector();
            this.tpRaw = new System.Windows.Forms.TabPage();
            this.FreRawInspector = new Daldevel.TcpSpy.Frames.Inspectors.FreRawInspector();
            this.tpHex = new System.Windows.Forms.TabPage();
            this.FreHexInspector = new Daldevel.TcpSpy.Frames.Inspectors.FreHexInspector();
            this.tpDetails = new System.Windows.Forms.TabPage();
            this.FreRequestInspector = new Daldevel.TcpSpy.Frames.Inspectors.FreRequestInspector();
            this.tpImage = new System.Windows.Forms.TabPage();
            this.FreImageInspector = new Daldevel.TcpSpy.Frames.Inspectors.FreImageInspector();
            this.tpDecompressed = new System.Windows.Forms.TabPage();
            this.FreDecompressedInspector = new Daldevel.TcpSpy.Frames.Inspectors.FreDecompressedInspector();
            this.tpXml = new System.Windows.Forms.TabPage();
            this.FreXmlInspector = new Daldevel.TcpSpy.Frames.Inspectors.FreXmlInspector();
            this.bsConnectionViews = new System.Windows.Forms.BindingSource(this.components);
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.pnlDataNotAvailable = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.tpIE = new System.Windows.Forms.TabPage();
            this.FreIEInspector = new Daldevel.TcpSpy.Frames.Inspectors.FreIEInspector();
            this.spConnections.Panel1.SuspendLayout();
            this.spConnections.Panel2.SuspendLayout();
            this.spConnections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvConnectionView)).BeginInit();
            this.cmConnectionView.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.tcView.SuspendLayout();
            this.tpHtml.SuspendLayout();
            this.tpHeader.SuspendLayout();
            this.tpRaw.SuspendLayout();
            this.tpHex.SuspendLayout();
            this.tpDetails.SuspendLayout();
            this.tpImage.SuspendLayout();
            this.tpDecompressed.SuspendLayout();
            this.tpXml.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsConnectionViews)).BeginInit();
            this.pnlDataNotAvailable.SuspendLayout();
            this.tpIE.SuspendLayout();
            this.SuspendLayout();
            // 
            // spConnections
            // 
            this.spConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spConnections.Location = new System.Drawing.Point(0, 0);
            this.spConnections.Name = "spConnections";
            // 
            // spConnections.Panel1
            // 
            this.spConnections.Panel1.Controls.Add(this.dvConnectionView);
            this.spConnections.Panel1.Controls.Add(this.statusStrip);
            // 
            // spConnections.Panel2
            // 
            this.spConnections.Panel2.Controls.Add(this.tcView);
            this.spConnections.Size = new System.Drawing.Size(536, 353);
            this.spConnections.SplitterDistance = 319;
            this.spConnections.TabIndex = 4;
            // 
            // dvConnectionView
            // 
            this.dvConnectionView.AllowUserToAddRows = false;
            this.dvConnectionView.AllowUserToDeleteRows = false;
            this.dvConnectionView.AllowUserToOrderColumns = true;
            this.dvConnectionView.AllowUserToResizeRows = false;
            this.dvConnectionView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dvConnectionView.ContextMenuStrip = this.cmConnectionView;
            this.dvConnectionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dvConnectionView.Location = new System.Drawing.Point(0, 0);
            this.dvConnectionView.MultiSelect = false;
            this.dvConnectionView.Name = "dvConnectionView";
            this.dvConnectionView.ReadOnly = true;
            this.dvConnectionView.RowHeadersVisible = false;
            this.dvConnectionView.RowHeadersWidth = 32;
            this.dvConnectionView.RowTemplate.Height = 16;
            this.dvConnectionView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dvConnectionView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dvConnectionView.ShowCellErrors = false;
            this.dvConnectionView.ShowEditingIcon = false;
            this.dvConnectionView.ShowRowErrors = false;
            this.dvConnectionView.Size = new System.Drawing.Size(319, 331);
            this.dvConnectionView.TabIndex = 0;
            this.dvConnectionView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dvConnectionView_CellFormatting);
            this.dvConnectionView.CurrentCellChanged += new System.EventHandler(this.dvConnectionView_CurrentCellChanged);
            // 
            // cmConnectionView
            // 
            this.cmConnectionView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuConnectionViewColumns,
            this.toolStripSeparator1,
            this.mnuCMInsertMarker,
            this.mnuFlag,
            this.sepResendRequest,
            this.mnuCloseConnection,
            this.mnuResendRequest,
            this.toolStripSeparator3,
            this.mnuExcludeFromStatistics,
            this.mnuIncludeInStatistics,
            this.toolStripSeparator4,
            this.mnuRemoveConnectionView,
            this.toolStripSeparator2,
            this.mnuSave});
            this.cmConnectionView.Name = "cmConnectionView";
            this.cmConnectionView.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmConnectionView.Size = new System.Drawing.Size(193, 232);
            this.cmConnectionView.Opening += new System.ComponentModel.CancelEventHandler(this.cmConnectionView_Opening);
            // 
            // mnuConnectionViewColumns
            // 
            this.mnuConnectionViewColumns.Name = "mnuConnectionViewColumns";
            this.mnuConnectionViewColumns.Size = new System.Drawing.Size(192, 22);
            this.mnuConnectionViewColumns.Text = "Columns";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(189, 6);
            // 
            // mnuCMInsertMarker
            // 
            this.mnuCMInsertMarker.Image = global::Daldevel.TcpSpy.Properties.Resources.InsertMarker;
            this.mnuCMInsertMarker.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuCMInsertMarker.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuCMInsertMarker.Name = "mnuCMInsertMarker";
            this.mnuCMInsertMarker.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.M)));
            this.mnuCMInsertMarker.Size = new System.Drawing.Size(192, 22);
            this.mnuCMInsertMarker.Text = "Insert marker";
            this.mnuCMInsertMarker.Click += new System.EventHandler(this.mnuInsertMarker_Click);
            // 
            // mnuFlag
            // 
            this.mnuFlag.Image = global::Daldevel.TcpSpy.Properties.Resources.Flag;
            this.mnuFlag.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuFlag.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuFlag.Name = "mnuFlag";
            this.mnuFlag.Size = new System.Drawing.Size(192, 22);
            this.mnuFlag.Text = "Flag row";
            this.mnuFlag.Click += new System.EventHandler(this.mnuFlag_Click);
            // 
            // sepResendRequest
            // 
            this.sepResendRequest.Name = "sepResendRequest";
            this.sepResendRequest.Size = new System.Drawing.Size(189, 6);
            // 
            // mnuCloseConnection
            // 
            this.mnuCloseConnection.Name = "mnuCloseConnection";
            this.mnuCloseConnection.Size = new System.Drawing.Size(192, 22);
            this.mnuCloseConnection.Text = "Close connection";
            this.mnuCloseConnection.Click += new System.EventHandler(this.mnuCloseConnection_Click);
            // 
            // mnuResendRequest
            // 
            this.mnuResendRequest.Name = "mnuResendRequest";
            this.mnuResendRequest.Size = new System.Drawing.Size(192, 22);
            this.mnuResendRequest.Text = "Resend request...";
            this.mnuResendRequest.Click += new System.EventHandler(this.mnuResendRequest_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(189, 6);
            // 
            // mnuExcludeFromStatistics
            // 
            this.mnuExcludeFromStatistics.Name = "mnuExcludeFromStatistics";
            this.mnuExcludeFromStatistics.Size = new System.Drawing.Size(192, 22);
            this.mnuExcludeFromStatistics.Text = "Exclude from statistics";
            this.mnuExcludeFromStatistics.Click += new System.EventHandler(this.mnuExcludeFromStatistics_Click);
            // 
            // mnuIncludeInStatistics
            // 
            this.mnuIncludeInStatistics.Name = "mnuIncludeInStatistics";
            this.mnuIncludeInStatistics.Size = new System.Drawing.Size(192, 22);
            this.mnuIncludeInStatistics.Text = "Include in statistics";
            this.mnuIncludeInStatistics.Click += new System.EventHandler(this.mnuIncludeInStatistics_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(189, 6);
            // 
            // mnuRemoveConnectionView
            // 
            this.mnuRemoveConnectionView.Image = global::Daldevel.TcpSpy.Properties.Resources.Clear;
            this.mnuRemoveConnectionView.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuRemoveConnectionView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuRemoveConnectionView.Name = "mnuRemoveConnectionView";
            this.mnuRemoveConnectionView.Size = new System.Drawing.Size(192, 22);
            this.mnuRemoveConnectionView.Text = "Remove row";
            this.mnuRemoveConnectionView.Click += new System.EventHandler(this.mnuRemoveConnectionView_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(189, 6);
            // 
            // mnuSave
            // 
            this.mnuSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSaveReceivedData,
            this.mnuSaveReceivedRequest,
            this.toolStripSeparator5,
            this.mnuSaveSentData,
            this.mnuSaveSentRequest});
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Size = new System.Drawing.Size(192, 22);
            this.mnuSave.Text = "Save";
            // 
            // mnuSaveReceivedData
            // 
            this.mnuSaveReceivedData.Name = "mnuSaveReceivedData";
            this.mnuSaveReceivedData.Size = new System.Drawing.Size(191, 22);
            this.mnuSaveReceivedData.Text = "Bytes in data...";
            this.mnuSaveReceivedData.Click += new System.EventHandler(this.mnuSaveReceivedData_Click);
            // 
            // mnuSaveReceivedRequest
            // 
            this.mnuSaveReceivedRequest.Name = "mnuSaveReceivedRequest";
            this.mnuSaveReceivedRequest.Size = new System.Drawing.Size(191, 22);
            this.mnuSaveReceivedRequest.Text = "Bytes in (request)...";
            this.mnuSaveReceivedRequest.Click += new System.EventHandler(this.mnuSaveReceivedRequest_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(188, 6);
            // 
            // mnuSaveSentData
            // 
            this.mnuSaveSentData.Name = "mnuSaveSentData";
            this.mnuSaveSentData.Size = new System.Drawing.Size(191, 22);
            this.mnuSaveSentData.Text = "Bytes out data...";
            this.mnuSaveSentData.Click += new System.EventHandler(this.mnuSaveSentData_Click);
            // 
            // mnuSaveSentRequest
            // 
            this.mnuSaveSentRequest.Name = "mnuSaveSentRequest";
            this.mnuSaveSentRequest.Size = new System.Drawing.Size(191, 22);
            this.mnuSaveSentRequest.Text = "Bytes out (request)...";
            this.mnuSaveSentRequest.Click += new System.EventHandler(this.mnuSaveSentRequest_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuConnection,
            this.lblCount,
            this.lblReceivedTotal,
            this.lblSentTotal,
            this.toolStripStatusLabel1});
            this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip.Location = new System.Drawing.Point(0, 331);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.ShowItemToolTips = true;
            this.statusStrip.Size = new System.Drawing.Size(319, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip1";
            // 
            // mnuConnection
            // 
            this.mnuConnection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mnuConnection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewAllConnection,
            this.mnuViewActiveConnection,
            this.mnuViewDetailledRequests});
            this.mnuConnection.Image = global::Daldevel.TcpSpy.Properties.Resources.ViewConnection;
            this.mnuConnection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuConnection.Name = "mnuConnection";
            this.mnuConnection.Size = new System.Drawing.Size(29, 20);
            this.mnuConnection.Text = "View ";
            this.mnuConnection.DropDownOpening += new System.EventHandler(this.mnuConnection_DropDownOpening);
            // 
            // mnuViewAllConnection
            // 
            this.mnuViewAllConnection.Name = "mnuViewAllConnection";
            this.mnuViewAllConnection.Size = new System.Drawing.Size(222, 22);
            this.mnuViewAllConnection.Text = "View all connections";
            this.mnuViewAllConnection.Click += new System.EventHandler(this.mnuViewAllConnection_Click);
            // 
            // mnuViewActiveConnection
            // 
            this.mnuViewActiveConnection.Name = "mnuViewActiveConnection";
            this.mnuViewActiveConnection.Size = new System.Drawing.Size(222, 22);
            this.mnuViewActiveConnection.Text = "View active connections only";
            this.mnuViewActiveConnection.Click += new System.EventHandler(this.mnuViewActiveConnection_Click);
            // 
            // mnuViewDetailledRequests
            // 
            this.mnuViewDetailledRequests.Name = "mnuViewDetailledRequests";
            this.mnuViewDetailledRequests.Size = new System.Drawing.Size(222, 22);
            this.mnuViewDetailledRequests.Text = "View detailled requests";
            this.mnuViewDetailledRequests.Click += new System.EventHandler(this.mnuViewDetailledRequests_Click);
            // 
            // lblCount
            // 
            this.lblCount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(4, 17);
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblReceivedTotal
            // 
            this.lblReceivedTotal.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.lblReceivedTotal.Name = "lblReceivedTotal";
            this.lblReceivedTotal.Size = new System.Drawing.Size(4, 17);
            this.lblReceivedTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSentTotal
            // 
            this.lblSentTotal.Name = "lblSentTotal";
            this.lblSentTotal.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.lblSentTotal.Size = new System.Drawing.Size(0, 17);
            this.lblSentTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(109, 17);
            this.toolStripStatusLabel1.Spring = true;
            // 
            // tcView
            // 
            this.tcView.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tcView.Controls.Add(this.tpHtml);
            this.tcView.Controls.Add(this.tpHeader);
            this.tcView.Controls.Add(this.tpRaw);
            this.tcView.Controls.Add(this.tpHex);
            this.tcView.Controls.Add(this.tpDetails);
            this.tcView.Controls.Add(this.tpImage);
            this.tcView.Controls.Add(this.tpDecompressed);
            this.tcView.Controls.Add(this.tpXml);
            this.tcView.Controls.Add(this.tpIE);
            this.tcView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcView.Location = new System.Drawing.Point(0, 0);
            this.tcView.Name = "tcView";
            this.tcView.SelectedIndex = 0;
            this.tcView.Size = new System.Drawing.Size(213, 353);
            this.tcView.TabIndex = 2;
            this.tcView.SelectedIndexChanged += new System.EventHandler(this.tcView_SelectedIndexChanged);
            // 
            // tpHtml
            // 
            this.tpHtml.Controls.Add(this.FreHtmlInspector);
            this.tpHtml.Location = new System.Drawing.Point(4, 4);
            this.tpHtml.Name = "tpHtml";
            this.tpHtml.Size = new System.Drawing.Size(205, 327);
            this.tpHtml.TabIndex = 2;
            this.tpHtml.Text = "Web site";
            this.tpHtml.UseVisualStyleBackColor = true;
            // 
            // FreHtmlInspector
            // 
            this.FreHtmlInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreHtmlInspector.Location = new System.Drawing.Point(0, 0);
            this.FreHtmlInspector.Name = "FreHtmlInspector";
            this.FreHtmlInspector.Size = new System.Drawing.Size(205, 327);
            this.FreHtmlInspector.TabIndex = 0;
            // 
            // tpHeader
            // 
            this.tpHeader.Controls.Add(this.FreHeaderInspector);
            this.tpHeader.Location = new System.Drawing.Point(4, 4);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new System.Drawing.Size(205, 327);
            this.tpHeader.TabIndex = 0;
            this.tpHeader.Text = "Header";
            this.tpHeader.UseVisualStyleBackColor = true;
            // 
            // FreHeaderInspector
            // 
            this.FreHeaderInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreHeaderInspector.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreHeaderInspector.Location = new System.Drawing.Point(0, 0);
            this.FreHeaderInspector.Name = "FreHeaderInspector";
            this.FreHeaderInspector.Size = new System.Drawing.Size(205, 327);
            this.FreHeaderInspector.TabIndex = 0;
            // 
            // tpRaw
            // 
            this.tpRaw.Controls.Add(this.FreRawInspector);
            this.tpRaw.Location = new System.Drawing.Point(4, 4);
            this.tpRaw.Name = "tpRaw";
            this.tpRaw.Size = new System.Drawing.Size(205, 327);
            this.tpRaw.TabIndex = 3;
            this.tpRaw.Text = "Raw";
            this.tpRaw.UseVisualStyleBackColor = true;
            // 
            // FreRawInspector
            // 
            this.FreRawInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreRawInspector.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreRawInspector.Location = new System.Drawing.Point(0, 0);
            this.FreRawInspector.Name = "FreRawInspector";
            this.FreRawInspector.Size = new System.Drawing.Size(205, 327);
            this.FreRawInspector.TabIndex = 0;
            // 
            // tpHex
            // 
            this.tpHex.Controls.Add(this.FreHexInspector);
            this.tpHex.Location = new System.Drawing.Point(4, 4);
            this.tpHex.Name = "tpHex";
            this.tpHex.Size = new System.Drawing.Size(205, 327);
            this.tpHex.TabIndex = 1;
            this.tpHex.Text = "Hex";
            this.tpHex.UseVisualStyleBackColor = true;
            // 
            // FreHexInspector
            // 
            this.FreHexInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreHexInspector.Location = new System.Drawing.Point(0, 0);
            this.FreHexInspector.Name = "FreHexInspector";
            this.FreHexInspector.Size = new System.Drawing.Size(205, 327);
            this.FreHexInspector.TabIndex = 0;
            // 
            // tpDetails
            // 
            this.tpDetails.Controls.Add(this.FreRequestInspector);
            this.tpDetails.Location = new System.Drawing.Point(4, 4);
            this.tpDetails.Name = "tpDetails";
            this.tpDetails.Padding = new System.Windows.Forms.Padding(3);
            this.tpDetails.Size = new System.Drawing.Size(205, 327);
            this.tpDetails.TabIndex = 7;
            this.tpDetails.Text = "Details";
            this.tpDetails.UseVisualStyleBackColor = true;
            // 
            // FreRequestInspector
            // 
            this.FreRequestInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreRequestInspector.Location = new System.Drawing.Point(3, 3);
            this.FreRequestInspector.Name = "FreRequestInspector";
            this.FreRequestInspector.Size = new System.Drawing.Size(199, 321);
            this.FreRequestInspector.TabIndex = 0;
            // 
            // tpImage
            // 
            this.tpImage.Controls.Add(this.FreImageInspector);
            this.tpImage.Location = new System.Drawing.Point(4, 4);
            this.tpImage.Name = "tpImage";
            this.tpImage.Padding = new System.Windows.Forms.Padding(3);
            this.tpImage.Size = new System.Drawing.Size(205, 327);
            this.tpImage.TabIndex = 6;
            this.tpImage.Text = "Image";
            this.tpImage.UseVisualStyleBackColor = true;
            // 
            // FreImageInspector
            // 
            this.FreImageInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreImageInspector.Location = new System.Drawing.Point(3, 3);
            this.FreImageInspector.Name = "FreImageInspector";
            this.FreImageInspector.Size = new System.Drawing.Size(199, 321);
            this.FreImageInspector.TabIndex = 0;
            // 
            // tpDecompressed
            // 
            this.tpDecompressed.Controls.Add(this.FreDecompressedInspector);
            this.tpDecompressed.Location = new System.Drawing.Point(4, 4);
            this.tpDecompressed.Name = "tpDecompressed";
            this.tpDecompressed.Size = new System.Drawing.Size(205, 327);
            this.tpDecompressed.TabIndex = 4;
            this.tpDecompressed.Text = "Decompressed";
            this.tpDecompressed.UseVisualStyleBackColor = true;
            // 
            // FreDecompressedInspector
            // 
            this.FreDecompressedInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreDecompressedInspector.Location = new System.Drawing.Point(0, 0);
            this.FreDecompressedInspector.Name = "FreDecompressedInspector";
            this.FreDecompressedInspector.Size = new System.Drawing.Size(205, 327);
            this.FreDecompressedInspector.TabIndex = 0;
            // 
            // tpXml
            // 
            this.tpXml.Controls.Add(this.FreXmlInspector);
            this.tpXml.Location = new System.Drawing.Point(4, 4);
            this.tpXml.Margin = new System.Windows.Forms.Padding(0);
            this.tpXml.Name = "tpXml";
            this.tpXml.Size = new System.Drawing.Size(205, 327);
            this.tpXml.TabIndex = 5;
            this.tpXml.Text = "Xml";
            this.tpXml.UseVisualStyleBackColor = true;
            // 
            // FreXmlInspector
            // 
            this.FreXmlInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreXmlInspector.Location = new System.Drawing.Point(0, 0);
            this.FreXmlInspector.Name = "FreXmlInspector";
            this.FreXmlInspector.Size = new System.Drawing.Size(205, 327);
            this.FreXmlInspector.TabIndex = 0;
            // 
            // bsConnectionViews
            // 
            this.bsConnectionViews.AllowNew = false;
            // 
            // timerRefresh
            // 
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // pnlDataNotAvailable
            // 
            this.pnlDataNotAvailable.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(223)))), ((int)(((byte)(247)))));
            this.pnlDataNotAvailable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDataNotAvailable.Controls.Add(this.textBox1);
            this.pnlDataNotAvailable.Location = new System.Drawing.Point(130, 120);
            this.pnlDataNotAvailable.Name = "pnlDataNotAvailable";
            this.pnlDataNotAvailable.Size = new System.Drawing.Size(263, 107);
            this.pnlDataNotAvailable.TabIndex = 2;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(223)))), ((int)(((byte)(247)))));
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.textBox1.Location = new System.Drawing.Point(79, 43);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "No data available";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tpIE
            // 
            this.tpIE.Controls.Add(this.FreIEInspector);
            this.tpIE.Location = new System.Drawing.Point(4, 4);
            this.tpIE.Name = "tpIE";
            this.tpIE.Size = new System.Drawing.Size(205, 327);
            this.tpIE.TabIndex = 8;
            this.tpIE.Text = "IE View";
            this.tpIE.UseVisualStyleBackColor = true;
            // 
            // FreIEInspector
            // 
            this.FreIEInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreIEInspector.Location = new System.Drawing.Point(0, 0);
            this.FreIEInspector.Name = "FreIEInspector";
            this.FreIEInspector.Size = new System.Drawing.Size(205, 327);
            this.FreIEInspector.TabIndex = 0;
            // 
            // FreInspectors
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlDataNotAvailable);
            this.Controls.Add(this.spConnections);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FreInspectors";
            this.Size = new System.Drawing.Size(536, 353);
            this.spConnections.Panel1.ResumeLayout(false);
            this.spConnections.Panel1.PerformLayout();
            this.spConnections.Panel2.ResumeLayout(false);
            this.spConnections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dvConnectionView)).EndInit();
            this.cmConnectionView.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.tcView.ResumeLayout(false);
            this.tpHtml.ResumeLayout(false);
            this.tpHeader.ResumeLayout(false);
            this.tpRaw.ResumeLayout(false);
            this.tpHex.ResumeLayout(false);
            this.tpDetails.ResumeLayout(false);
            this.tpImage.ResumeLayout(false);
            this.tpDecompressed.ResumeLayout(false);
            this.tpXml.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsConnectionViews)).EndInit();
            this.pnlDataNotAvailable.ResumeLayout(false);
            this.pnlDataNotAvailable.PerformLayout();
            this.tpIE.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Container created in InitializeComponent; it owns the context menu, the binding source
        /// and the timer, and Dispose releases it.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.SplitContainer spConnections;
        private System.Windows.Forms.DataGridView dvConnectionView;
        private System.Windows.Forms.TabControl tcView;
        private System.Windows.Forms.TabPage tpHeader;
        private System.Windows.Forms.TabPage tpHex;
        private System.Windows.Forms.TabPage tpHtml;
        private System.Windows.Forms.ContextMenuStrip cmConnectionView;
        private System.Windows.Forms.ToolStripMenuItem mnuConnectionViewColumns;
        private System.Windows.Forms.ToolStripMenuItem mnuCMInsertMarker;
        private Inspectors.FreHeaderInspector FreHeaderInspector;
        private System.Windows.Forms.TabPage tpRaw;
        private Inspectors.FreRawInspector FreRawInspector;
        private Inspectors.FreHexInspector FreHexInspector;
        private System.Windows.Forms.TabPage tpDecompressed;
        private System.Windows.Forms.TabPage tpXml;
        private Inspectors.FreDecompressedInspector FreDecompressedInspector;
        private Inspectors.FreXmlInspector FreXmlInspector;
        private Inspectors.FreHtmlInspector FreHtmlInspector;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel lblCount;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveConnectionView;
        private System.Windows.Forms.ToolStripMenuItem mnuExcludeFromStatistics;
        private System.Windows.Forms.ToolStripMenuItem mnuIncludeInStatistics;
        private System.Windows.Forms.ToolStripStatusLabel lblReceivedTotal;
        private System.Windows.Forms.ToolStripStatusLabel lblSentTotal;
        /// <summary>
        /// Drives deferred refreshes. It is enabled only in Timer mode, and its interval comes from
        /// the options.
        /// </summary>
        private System.Windows.Forms.Timer timerRefresh;
        /// <summary>
        /// Holds whichever session list is shown, with AllowNew false. Its DataSource is what
        /// InspectorConnectionView compares to find the mode.
        /// </summary>
        private System.Windows.Forms.BindingSource bsConnectionViews;
        private System.Windows.Forms.ToolStripDropDownButton mnuConnection;
        private System.Windows.Forms.ToolStripMenuItem mnuViewAllConnection;
        private System.Windows.Forms.ToolStripMenuItem mnuViewActiveConnection;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveReceivedData;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveReceivedRequest;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveSentData;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveSentRequest;
        private System.Windows.Forms.ToolStripMenuItem mnuViewDetailledRequests;
        private System.Windows.Forms.TabPage tpImage;
        private System.Windows.Forms.TabPage tpDetails;
        private Inspectors.FreImageInspector FreImageInspector;
        private Inspectors.FreRequestInspector FreRequestInspector;
        /// <summary>
        /// Added to the controls before spConnections, so it sits in front. SetControlStates shows
        /// it only when spConnections is hidden.
        /// </summary>
        private System.Windows.Forms.Panel pnlDataNotAvailable;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolStripMenuItem mnuCloseConnection;
        private System.Windows.Forms.TabPage tpIE;
        private Inspectors.FreIEInspector FreIEInspector;
        private System.Windows.Forms.ToolStripMenuItem mnuFlag;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuResendRequest;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator sepResendRequest;
    }
}
