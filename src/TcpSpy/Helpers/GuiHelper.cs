/*
 * Builds and configures the WinForms DataGridView columns for the connection, statistics and
 * comparison views, and wraps the common dialogs. Each Initialize...Grid method creates columns
 * through the two Create... factories and sets their bound property name, header, width and
 * alignment. It then turns off automatic column generation and passes the grid and the column
 * array to the given DataGridColumnInfos object's LoadToGrid. LoadVisibleColumnsInMenuStrip turns
 * the grid's current columns into checkable menu items, and clicks on those items go to
 * MenuColumnClick, which toggles column visibility. The remaining methods show file dialogs and a
 * warning box titled "TCP Spy .Net"; the file methods return null when the dialog is cancelled.
 */
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Controls;
using Daldevel.TcpSpy.Properties;
using System.Drawing;
using System.Collections.Generic;

namespace Daldevel.TcpSpy.Helpers
{
/// <summary>
/// Stateless static helpers: every method works only on the grid, menu or dialog it is given or
/// creates, so the methods can be called from any form in any order, apart from the menu-building
/// rule noted below.
/// </summary>
static class GuiHelper
{
    /// <summary>
    /// Click handler attached by LoadVisibleColumnsInMenuStrip, which stores the column in the
    /// item's Tag. It flips that column's Visible flag and then copies the result into Checked, so
    /// the tick mark always matches the column state and not the old tick state.
    /// </summary>
    private static void MenuColumnClick(object sender, System.EventArgs e)
    {
        ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
        // Anything other than a menu item whose Tag holds a grid column is ignored silently rather
        // than throwing, so this handler is harmless if attached to other items or if the Tag is
        // cleared.
        if (menuItem == null || (!(menuItem.Tag is DataGridViewColumn)))
        {
            return;
        }
        var column = ((DataGridViewColumn)menuItem.Tag);
        // Reading Visible again on the next line, instead of negating Checked, keeps the menu
        // correct even if the column was hidden or shown elsewhere since the menu was built.
        column.Visible = !column.Visible;
        menuItem.Checked = column.Visible;
    }

    /// <summary>
    /// Factory for a column of the custom bool-as-image type; the caller supplies the image for
    /// true and for false, and the connection grid passes null for false. Sorting is set to
    /// Automatic, so clicking the header sorts the column.
    /// </summary>
    public static DataGridViewBoolAsImageColumn CreateDataGridViewBoolAsImageColumn(string aName, Image aTrueImage, Image aFalseImage)
    {
        return new DataGridViewBoolAsImageColumn()
        {
            Name = aName,
                ImageTrue = aTrueImage,
                ImageFalse = aFalseImage,
                SortMode = DataGridViewColumnSortMode.Automatic
        };
    }

    /// <summary>
    /// Factory shared by every text column in this class. It sets only the column Name and
    /// automatic sorting; callers set DataPropertyName, header text, width and alignment
    /// afterwards. With a bound grid, header-click sorting works only if the data source supports
    /// sorting.
    /// </summary>
    public static DataGridViewTextBoxColumn CreateDataGridViewTextBoxColumn(string aName)
    {
        return new DataGridViewTextBoxColumn()
        {
            Name = aName,
                SortMode = DataGridViewColumnSortMode.Automatic
        };
    }

    /// <summary>
    /// Uses GDI+ MakeTransparent, which changes the given bitmap in place so that every fuchsia
    /// pixel becomes transparent. The same instance is returned, not a copy, so the caller's bitmap
    /// is altered too.
    /// </summary>
    public static Bitmap GetTransparentImage(Bitmap aBitmap)
    {
        aBitmap.MakeTransparent(Color.Fuchsia);
        return aBitmap;
    }

    /// <summary>
    /// Builds the column set for comparing two sessions row by row. The Name column always comes
    /// first, and each true flag appends a group of four columns (value #1, value #2, difference,
    /// percent) in the fixed order calls, duration, bytes in, bytes out. For example, calls and
    /// duration true with both byte flags false gives 1 + 4 + 4 = 9 columns. With every flag false,
    /// only the Name column is passed on.
    /// </summary>
    public static void InitializeCompareDataGrid(DataGridView aDataGridView, DataGridColumnInfos aDataGridColumnInfos, 
        bool aIncludeCalls, bool aIncludeDuration, bool aIncludeReceivedBytes, bool aIncludeSentBytes)
    {
        var columns = new List<DataGridViewTextBoxColumn>();
        var colStatName = GuiHelper.CreateDataGridViewTextBoxColumn("colWebMethodNameDataGridViewTextBoxColumn");
        // DataPropertyName must match a property name on the bound row objects exactly, because
        // columns are not generated automatically. A misspelt name leaves the column empty rather
        // than raising an error.
        colStatName.DataPropertyName = "StatName";
        colStatName.HeaderText = "Name";
        colStatName.Width = 180;
        columns.Add(colStatName);
        if (aIncludeCalls)
        {
            var colCallCount1 = GuiHelper.CreateDataGridViewTextBoxColumn("colCall1TextBoxColumn");
            colCallCount1.DataPropertyName = "Call1";
            colCallCount1.HeaderText = "Call #1";
            colCallCount1.Width = 80;
            // Right alignment is applied to every numeric column in this method so the figures
            // line up. Only the Name column keeps the default alignment.
            colCallCount1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colCallCount1);
            var colCallCount2 = GuiHelper.CreateDataGridViewTextBoxColumn("colCall2TextBoxColumn");
            colCallCount2.DataPropertyName = "Call2";
            colCallCount2.HeaderText = "Call #2";
            colCallCount2.Width = 80;
            colCallCount2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colCallCount2);
            var colCallDiff = GuiHelper.CreateDataGridViewTextBoxColumn("colCallDiffTextBoxColumn");
            colCallDiff.DataPropertyName = "CallDiff";
            colCallDiff.HeaderText = "Call (diff)";
            colCallDiff.Width = 80;
            colCallDiff.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colCallDiff);
            var colCallDiffPercent = GuiHelper.CreateDataGridViewTextBoxColumn("colCallDiffPercentTextBoxColumn");
            colCallDiffPercent.DataPropertyName = "CallDiffPercent";
            colCallDiffPercent.HeaderText = "Call %";
            colCallDiffPercent.Width = 80;
            colCallDiffPercent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colCallDiffPercent);
        }
        if (aIncludeDuration)
        {
            var colDuration1 = GuiHelper.CreateDataGridViewTextBoxColumn("colDuration1TextBoxColumn");
            colDuration1.DataPropertyName = "Duration1";
            colDuration1.HeaderText = "Duration #1";
            colDuration1.Width = 80;
            colDuration1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colDuration1);
            var colDuration2 = GuiHelper.CreateDataGridViewTextBoxColumn("colDuration2TextBoxColumn");
            colDuration2.DataPropertyName = "Duration2";
            colDuration2.HeaderText = "Duration #2";
            colDuration2.Width = 80;
            colDuration2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colDuration2);
            var colDurationDiff = GuiHelper.CreateDataGridViewTextBoxColumn("colDurationDiffTextBoxColumn");
            colDurationDiff.DataPropertyName = "DurationDiff";
            colDurationDiff.HeaderText = "Duration (diff)";
            // The diff column for duration is 100 pixels wide, not 80; bytes-out diff below uses
            // the same width, while bytes-in diff stays at 80.
            colDurationDiff.Width = 100;
            colDurationDiff.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colDurationDiff);
            var colDurationDiffPercent = GuiHelper.CreateDataGridViewTextBoxColumn("colDurationDiffPercentTextBoxColumn");
            colDurationDiffPercent.DataPropertyName = "DurationDiffPercent";
            colDurationDiffPercent.HeaderText = "Duration %";
            colDurationDiffPercent.Width = 80;
            colDurationDiffPercent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colDurationDiffPercent);
        }
        if (aIncludeReceivedBytes)
        {
            var colReceived1 = GuiHelper.CreateDataGridViewTextBoxColumn("colReceived1TextBoxColumn");
            colReceived1.DataPropertyName = "BytesReceived1";
            colReceived1.HeaderText = "Bytes in #1";
            colReceived1.Width = 80;
            colReceived1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colReceived1);
            var colReceived2 = GuiHelper.CreateDataGridViewTextBoxColumn("colReceived2TextBoxColumn");
            colReceived2.DataPropertyName = "BytesReceived2";
            colReceived2.HeaderText = "Bytes in #2";
            colReceived2.Width = 80;
            colReceived2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colReceived2);
            var colReceivedDiff = GuiHelper.CreateDataGridViewTextBoxColumn("colReceivedDiffTextBoxColumn");
            colReceivedDiff.DataPropertyName = "BytesReceivedDiff";
            colReceivedDiff.HeaderText = "Bytes in (diff)";
            colReceivedDiff.Width = 80;
            colReceivedDiff.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colReceivedDiff);
            var colReceivedDiffPercent = GuiHelper.CreateDataGridViewTextBoxColumn("colReceivedDiffPercentTextBoxColumn");
            colReceivedDiffPercent.DataPropertyName = "BytesReceivedDiffPercent";
            colReceivedDiffPercent.HeaderText = "Bytes in %";
            colReceivedDiffPercent.Width = 80;
            colReceivedDiffPercent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colReceivedDiffPercent);
        }
        if (aIncludeSentBytes)
        {
            var colSent1 = GuiHelper.CreateDataGridViewTextBoxColumn("colSent1TextBoxColumn");
            colSent1.DataPropertyName = "BytesSent1";
            colSent1.HeaderText = "Bytes out #1";
            colSent1.Width = 80;
            colSent1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colSent1);
            var colSent2 = GuiHelper.CreateDataGridViewTextBoxColumn("colSent2TextBoxColumn");
            colSent2.DataPropertyName = "BytesSent2";
            colSent2.HeaderText = "Bytes out #2";
            colSent2.Width = 80;
            colSent2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colSent2);
            var colSentDiff = GuiHelper.CreateDataGridViewTextBoxColumn("colSentDiffTextBoxColumn");
            colSentDiff.DataPropertyName = "BytesSentDiff";
            colSentDiff.HeaderText = "Bytes out (diff)";
            colSentDiff.Width = 100;
            colSentDiff.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colSentDiff);
            var colSentDiffPercent = GuiHelper.CreateDataGridViewTextBoxColumn("colSentDiffPercentTextBoxColumn");
            colSentDiffPercent.DataPropertyName = "BytesSentDiffPercent";
            colSentDiffPercent.HeaderText = "Bytes out %";
            colSentDiffPercent.Width = 80;
            colSentDiffPercent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columns.Add(colSentDiffPercent);
        }
        // When automatic generation is off, setting a DataSource later will not add a column for
        // each public property of the rows. The grid then shows only the columns built here.
        aDataGridView.AutoGenerateColumns = false;        
        // The list is turned into an array because LoadToGrid takes the grid and an array of
        // columns. The order of the array is the order in which the columns were added above.
        aDataGridColumnInfos.LoadToGrid(aDataGridView, columns.ToArray());
    }

    /// <summary>
    /// Builds a fixed five-column summary grid: a title, the value from each of the two sessions,
    /// their difference, and the difference in percent. Unlike the row-by-row comparison grid, no
    /// columns are optional here.
    /// </summary>
    public static void InitializeCompareSummaryDataGrid(DataGridView aDataGridView, DataGridColumnInfos aDataGridColumnInfos)
    {
        var columns = new List<DataGridViewTextBoxColumn>();
        var colTitle = GuiHelper.CreateDataGridViewTextBoxColumn("colTitleDataGridViewTextBoxColumn");
        colTitle.DataPropertyName = "Title";
        colTitle.HeaderText = "Title";
        colTitle.Width = 180;
        columns.Add(colTitle);
        // The two session columns and both difference columns are right-aligned numbers at 80
        // pixels, while the title column is 180 pixels wide and left-aligned.
        var colValue1 = GuiHelper.CreateDataGridViewTextBoxColumn("colValue1TextBoxColumn");
        colValue1.DataPropertyName = "Value1";
        colValue1.HeaderText = "Session #1";
        colValue1.Width = 80;
        colValue1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        columns.Add(colValue1);
        var colValue2 = GuiHelper.CreateDataGridViewTextBoxColumn("colValue2TextBoxColumn");
        colValue2.DataPropertyName = "Value2";
        colValue2.HeaderText = "Session #2";
        colValue2.Width = 80;
        colValue2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        columns.Add(colValue2);
        var colValueDifference = GuiHelper.CreateDataGridViewTextBoxColumn("colDifferenceTextBoxColumn");
        colValueDifference.DataPropertyName = "Difference";
        colValueDifference.HeaderText = "Difference";
        colValueDifference.Width = 80;
        colValueDifference.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        columns.Add(colValueDifference);
        var colValueDifferencePercent = GuiHelper.CreateDataGridViewTextBoxColumn("colDifferencePercentTextBoxColumn");
        colValueDifferencePercent.DataPropertyName = "DifferencePercent";
        colValueDifferencePercent.HeaderText = "Difference %";
        colValueDifferencePercent.Width = 80;
        colValueDifferencePercent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        columns.Add(colValueDifferencePercent);
        aDataGridView.AutoGenerateColumns = false;
        aDataGridColumnInfos.LoadToGrid(aDataGridView, columns.ToArray());
    }

    /// <summary>
    /// Builds the thirteen columns of the per-connection list. The array handed to LoadToGrid sets
    /// their order, which differs from the order of creation: bytes in comes before bytes out.
    /// Three columns start hidden: connection duration, excluded and has-data.
    /// </summary>
    public static void InitializeConnectionViewDataGrid(DataGridView aDataGridView, DataGridColumnInfos aDataGridColumnInfos)
    {
        // Source
        var colSource = GuiHelper.CreateDataGridViewTextBoxColumn("colSource");
        colSource.DataPropertyName = "Source";
        colSource.HeaderText = "Source";
        colSource.Width = 100;
        // Status
        var colStatus = GuiHelper.CreateDataGridViewTextBoxColumn("colStatus");
        colStatus.DataPropertyName = "StatusText";
        colStatus.HeaderText = "Status";
        colStatus.Width = 100;
        // Bytes Sent
        var colSent = GuiHelper.CreateDataGridViewTextBoxColumn("colBytesSent");
        colSent.DataPropertyName = "BytesSent";
        colSent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colSent.HeaderText = "Bytes out";
        colSent.Width = 100;
        // Bytes Received
        var colReceived = GuiHelper.CreateDataGridViewTextBoxColumn("colBytesReceived");
        colReceived.DataPropertyName = "BytesReceived";
        colReceived.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colReceived.HeaderText = "Bytes in";
        colReceived.Width = 100;
        // StartTime
        var colStartTime = GuiHelper.CreateDataGridViewTextBoxColumn("colStartTime");
        colStartTime.DataPropertyName = "StartTime";
        colStartTime.HeaderText = "Start";
        colStartTime.Width = 100;
        // Duration
        var colDuration = GuiHelper.CreateDataGridViewTextBoxColumn("colDuration");
        colDuration.DataPropertyName = "Duration";
        colDuration.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colDuration.HeaderText = "Duration (ms)";
        colDuration.Width = 100;
        // TcpDuration
        var colTcpDuration = GuiHelper.CreateDataGridViewTextBoxColumn("colConnectionDuration");
        colTcpDuration.DataPropertyName = "ConnectionDuration";
        colTcpDuration.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colTcpDuration.HeaderText = "Connection (ms)";
        colTcpDuration.Width = 100;
        // Hidden at start; the user can show it again through the menu built by
        // LoadVisibleColumnsInMenuStrip, because that menu lists hidden columns too.
        colTcpDuration.Visible = false;
        // WebMethod
        var colWebMethodName = GuiHelper.CreateDataGridViewTextBoxColumn("colWebMethod");
        colWebMethodName.DataPropertyName = "WebMethodName";
        colWebMethodName.HeaderText = "Web Method";
        colWebMethodName.Width = 100;
        // WebUrl
        var colWebUrl = GuiHelper.CreateDataGridViewTextBoxColumn("colWebUrl");
        colWebUrl.DataPropertyName = "WebUrl";
        colWebUrl.HeaderText = "Web Url";
        colWebUrl.Width = 100;
        // ContentType
        var colContentType = GuiHelper.CreateDataGridViewTextBoxColumn("colWebContentType");
        colContentType.DataPropertyName = "WebContentType";
        colContentType.HeaderText = "Content type";
        colContentType.Width = 100;
        // flagged
        var colFlagged = GuiHelper.CreateDataGridViewBoolAsImageColumn("colFlagged", GetTransparentImage(Resources.Flag), null);
        colFlagged.DataPropertyName = "Flagged";
        colFlagged.HeaderText = "Flag";
        colFlagged.Width = 60;
        // Centred rather than right-aligned, because this column shows an icon rather than a
        // number.
        colFlagged.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        // excluded
        var colExcluded = GuiHelper.CreateDataGridViewTextBoxColumn("colExcluded");
        colExcluded.DataPropertyName = "Excluded";
        colExcluded.HeaderText = "Excluded";
        colExcluded.Width = 60;
        colExcluded.Visible = false;
        // hasdata
        var colHasData = GuiHelper.CreateDataGridViewTextBoxColumn("colHasData");
        colHasData.DataPropertyName = "HasData";
        colHasData.HeaderText = "Has data";
        colHasData.Width = 60;
        colHasData.Visible = false;
        // As in the other grid builders, automatic generation is switched off before the columns
        // are handed over. The connection rows bind only to the thirteen properties named above.
        aDataGridView.AutoGenerateColumns = false;
        aDataGridColumnInfos.LoadToGrid(aDataGridView, new DataGridViewColumn[]
        {
            colSource,
            colStatus,
            colReceived,
            colSent,
            colStartTime,
            colDuration,
            colTcpDuration,
            colWebMethodName,
            colWebUrl,
            colContentType,
            colFlagged,
            colExcluded,
            colHasData
        });
    }

    /// <summary>
    /// Applies the common look and behaviour for the grids: read-only, one whole row selected at a
    /// time, no rows added, deleted or resized by the user, no row headers, and fixed 18-pixel
    /// rows. It does not create columns, so it works alongside any of the Initialize...Grid
    /// methods.
    /// </summary>
    public static void InitializeDataGridView(DataGridView aDataGridView)
    {
        aDataGridView.AutoGenerateColumns = false;
        // Full-row selection combined with MultiSelect false means a click always selects exactly
        // one whole row, never a single cell or a range.
        aDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        aDataGridView.AllowUserToAddRows = false;
        aDataGridView.AllowUserToDeleteRows = false;
        aDataGridView.AllowUserToResizeRows = false;
        aDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        aDataGridView.RowHeadersVisible = false;
        aDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        aDataGridView.BackgroundColor = SystemColors.Window;
        // Cell and row error icons are hidden, so error text set on cells or rows is not shown in
        // the grid.
        aDataGridView.ShowCellErrors = false;
        aDataGridView.ShowRowErrors = false;
        aDataGridView.ShowCellToolTips = true;
        // With StandardTab on, Tab moves focus to the next control on the form instead of from
        // cell to cell.
        aDataGridView.StandardTab = true;
        aDataGridView.ReadOnly = true;
        aDataGridView.MultiSelect = false;
        aDataGridView.RowTemplate.Height = 18;
        aDataGridView.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
        aDataGridView.GridColor = SystemColors.Control;
        aDataGridView.BorderStyle = BorderStyle.Fixed3D;
        aDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
    }

    /// <summary>
    /// Builds the eleven per-name statistics columns: name, call count, and the total, minimum and
    /// maximum for bytes in, bytes out and duration. The columns are created in one order and
    /// loaded in another, and the array passed to LoadToGrid sets the displayed order.
    /// </summary>
    public static void InitializeStatsDataGrid(DataGridView aDataGridView, DataGridColumnInfos aDataGridColumnInfos)
    {
        var colTotalBytesSent = GuiHelper.CreateDataGridViewTextBoxColumn("coltotalBytesSentDataGridViewTextBoxColumn");
        colTotalBytesSent.DataPropertyName = "TotalBytesSent";
        colTotalBytesSent.HeaderText = "Bytes out - total";
        colTotalBytesSent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colTotalBytesSent.Width = 130;
        var colminDuration = GuiHelper.CreateDataGridViewTextBoxColumn("colminDurationDataGridViewTextBoxColumn");
        colminDuration.DataPropertyName = "MinDuration";
        colminDuration.HeaderText = "Duration - min (ms)";
        colminDuration.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colminDuration.Width = 130;
        var colmaxDuration = GuiHelper.CreateDataGridViewTextBoxColumn("colmaxDurationDataGridViewTextBoxColumn");
        colmaxDuration.DataPropertyName = "MaxDuration";
        colmaxDuration.HeaderText = "Duration - max (ms)";
        colmaxDuration.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colmaxDuration.Width = 130;
        var colminBytesSent = GuiHelper.CreateDataGridViewTextBoxColumn("colminBytesSentDataGridViewTextBoxColumn");
        colminBytesSent.DataPropertyName = "MinBytesSent";
        colminBytesSent.HeaderText = "Bytes out - min";
        colminBytesSent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colminBytesSent.Width = 130;
        var colmaxBytesReceived = GuiHelper.CreateDataGridViewTextBoxColumn("colmaxBytesReceivedDataGridViewTextBoxColumn");
        colmaxBytesReceived.DataPropertyName = "MaxBytesReceived";
        // The header text reads "Bytes int - max" and will appear in the grid and in the column
        // menu exactly as written; it binds to MaxBytesReceived.
        colmaxBytesReceived.HeaderText = "Bytes int - max";
        colmaxBytesReceived.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colmaxBytesReceived.Width = 130;
        var coltotalBytesReceived = GuiHelper.CreateDataGridViewTextBoxColumn("coltotalBytesReceivedDataGridViewTextBoxColumn");
        coltotalBytesReceived.DataPropertyName = "TotalBytesReceived";
        coltotalBytesReceived.HeaderText = "Bytes in - total";
        coltotalBytesReceived.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        coltotalBytesReceived.Width = 130;
        var colminBytesReceived = GuiHelper.CreateDataGridViewTextBoxColumn("colminBytesReceivedDataGridViewTextBoxColumn");
        colminBytesReceived.DataPropertyName = "MinBytesReceived";
        colminBytesReceived.HeaderText = "Bytes in - min";
        colminBytesReceived.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colminBytesReceived.Width = 130;
        var colCallCount = GuiHelper.CreateDataGridViewTextBoxColumn("colcallCountDataGridViewTextBoxColumn");
        colCallCount.DataPropertyName = "CallCount";
        colCallCount.HeaderText = "Calls";
        colCallCount.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colCallCount.Width = 80;
        // This column's Name starts with a lowercase "web", unlike the Name used for the same
        // StatName column in the compare grid, so a lookup by Name has to use each string as
        // written.
        var colStatName = GuiHelper.CreateDataGridViewTextBoxColumn("colwebMethodNameDataGridViewTextBoxColumn");
        colStatName.DataPropertyName = "StatName";
        colStatName.HeaderText = "Name";
        colStatName.Width = 150;
        var coltotalDuration = GuiHelper.CreateDataGridViewTextBoxColumn("coltotalDurationDataGridViewTextBoxColumn");
        coltotalDuration.DataPropertyName = "TotalDuration";
        coltotalDuration.HeaderText = "Duration - total";
        coltotalDuration.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        coltotalDuration.Width = 130;
        var colmaxBytesSent = GuiHelper.CreateDataGridViewTextBoxColumn("colmaxBytesSentDataGridViewTextBoxColumn");
        colmaxBytesSent.DataPropertyName = "MaxBytesSent";
        colmaxBytesSent.HeaderText = "Bytes out - Max";
        colmaxBytesSent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        colmaxBytesSent.Width = 130;

        aDataGridView.AutoGenerateColumns = false;
        // Display order: name and calls first, then the totals for bytes in, bytes out and
        // duration, then the minimum and maximum pairs in the same sequence.
        aDataGridColumnInfos.LoadToGrid(aDataGridView, new DataGridViewColumn[]
        {
            colStatName,
            colCallCount,
            coltotalBytesReceived,
            colTotalBytesSent,
            coltotalDuration,
            colminBytesReceived,
            colmaxBytesReceived,
            colminBytesSent,
            colmaxBytesSent,
            colminDuration,
            colmaxDuration
        });
    }

    /// <summary>
    /// Adds one checkable item to the given menu for every column in the grid, hidden ones
    /// included, and ticks each item to match the column's current visibility. It reads the Columns
    /// collection at call time, so columns added later get no item.
    /// </summary>
    public static void LoadVisibleColumnsInMenuStrip(DataGridView aDataGridView, ToolStripMenuItem aToolStripMenuItem)
    {
        ToolStripMenuItem menuItem;
        // Existing drop-down items are not removed, so each call appends a new set of items after
        // any already there.
        foreach (DataGridViewColumn column  in  aDataGridView.Columns)
        {
            // The item text is the column's header text at the time of the call. Changing a header
            // later does not rename its menu item.
            menuItem = new ToolStripMenuItem(column.HeaderText);
            menuItem.Click += new System.EventHandler(MenuColumnClick);
            menuItem.Checked = column.Visible;
            // Storing the column itself in Tag is what lets MenuColumnClick find the column to
            // toggle without any lookup by name.
            menuItem.Tag = column;
            aToolStripMenuItem.DropDownItems.Add(menuItem);
        }
    }

    /// <summary>
    /// Convenience overload with no suggested file name; it behaves like the two-argument form with
    /// null.
    /// </summary>
    public static string OpenFile(string aFilter)
    {
        return OpenFile(aFilter, null);
    }

    /// <summary>
    /// Shows a modal open-file dialog and returns the chosen full path, or null if the user
    /// cancels. A null or empty default file name leaves the dialog's file box blank. The dialog is
    /// disposed by the using block whether a path is returned or not.
    /// </summary>
    public static string OpenFile(string aFilter, string aDefaultFileName)
    {
        using (var ofd = new OpenFileDialog())
        {
            if (!string.IsNullOrEmpty(aDefaultFileName))
            {
                ofd.FileName = aDefaultFileName;
            }
            // aFilter uses the standard dialog filter syntax of description and pattern pairs
            // separated by vertical bars; a badly formed filter string makes the Filter setter
            // throw.
            ofd.Filter = aFilter;
            ofd.FilterIndex = 0;
            ofd.Title = "TCP Spy .Net";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Returning from inside the using block still disposes the dialog before the
                // caller receives the path.
                return ofd.FileName;
            }
        }
        return null;
    }

    /// <summary>
    /// Same pattern as OpenFile but with a save dialog. It requires the chosen folder to exist and
    /// adds the extension of the selected filter when the user types a name without one. The method
    /// returns the path only; it creates and writes no file itself, and returns null on cancel.
    /// </summary>
    public static string SaveFile(string aFilter, string aDefaultFileName)
    {
        using (var sfd = new SaveFileDialog())
        {
            if (!string.IsNullOrEmpty(aDefaultFileName))
            {
                sfd.FileName = aDefaultFileName;
            }
            sfd.CheckPathExists = true;
            sfd.AddExtension = true;
            sfd.Filter = aFilter;
            sfd.FilterIndex = 0;
            sfd.Title = "TCP Spy .Net";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                return sfd.FileName;
            }
        }
        return null;
    }

    /// <summary>
    /// Shows a modal warning box with a single OK button and blocks until the user closes it.
    /// Nothing is returned, so callers cannot tell how the box was closed.
    /// </summary>
    public static void ShowValidationMessage(string aMessage)
    {
        MessageBox.Show(aMessage, "TCP Spy .Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }
}
}
