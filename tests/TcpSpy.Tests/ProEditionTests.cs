/*
 * Tests the professional edition's statistics, comparison, inspector, session, trigger, resend and
 * registration features against captures built in memory. Capture raises the open, data and close
 * events on a ProfileSession in the order the relay would, alternating client and server bytes.
 * The tests then read the results from the sessions, from the frames' private controls and from
 * Core's shared state. Most tests change shared state such as Core.MonitoringSession,
 * Core.Options, Core.Sessions or the main form's view, so they pair their steps with restoring
 * steps that run even when an assertion fails. Modal dialogs are opened through BeginInvoke on the
 * main form, filled and clicked, and the opening call is then ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Forms;
using Daldevel.TcpSpy.Frames;
using Daldevel.TcpSpy.Frames.Inspectors;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;
using Daldevel.Utils;
using Xunit;

namespace Daldevel.TcpSpy.Tests
{
    /// <summary>
    /// The professional edition's screens, behind Core.IsProEdition (false): the tests create the
    /// frames, forms and sessions directly and feed the sessions the relay's events.
    /// </summary>
    public class ProEditionTests
    {
        /// <summary>
        /// {0} takes the body length and {1} the body. Http fills both, so "&lt;a/&gt;" gives
        /// "Content-Length: 4" followed by those four characters. The method statistics list this
        /// call as GetUser.
        /// </summary>
        const string SoapCall = "POST /svc.asmx HTTP/1.1\r\nSOAPAction: \"http://tempuri.org/GetUser\"\r\nContent-Length: {0}\r\n\r\n{1}";
        /// <summary>
        /// The answer counterpart. Its text/xml content type is what groups both answers under
        /// text/xml in the content statistics.
        /// </summary>
        const string XmlAnswer = "HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: {0}\r\n\r\n{1}";

        /// <summary>
        /// ASCII encodes one byte per character, so string lengths equal byte counts, which Http
        /// and Compress rely on.
        /// </summary>
        static byte[] B(string aText) => Encoding.ASCII.GetBytes(aText);
        /// <summary>
        /// Content-Length is the body's character count, which equals its byte count only because B
        /// writes one byte per character.
        /// </summary>
        static byte[] Http(string aFormat, string aBody) => B(string.Format(aFormat, aBody.Length, aBody));
        /// <summary>
        /// Appends raw bytes after an ASCII header, for bodies that are not text, such as
        /// compressed or picture data.
        /// </summary>
        static byte[] Join(string aHeader, byte[] aBody) => B(aHeader).Concat(aBody).ToArray();
        /// <summary>
        /// Flattens statistics into "name=count" strings, so one assertion checks the groups
        /// present, their counts and their order together.
        /// </summary>
        static string[] Names(IEnumerable<StatInfo> aList) => aList.Select(s => s.StatName + "=" + s.CallCount).ToArray();
        /// <summary>
        /// Splits on both CR and LF and drops the empty pieces that CRLF pairs and blank lines
        /// leave. Each line is trimmed, so comparisons ignore line endings and indentation.
        /// </summary>
        static string[] Lines(string aText) => aText.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();

        /// <summary>
        /// Feeds the session what the relay raises for one connection: opened, then per exchange
        /// the client's bytes and the server's answer, then closed unless aOpen.
        /// </summary>
        static ConnectionView Capture(ProfileSession aSession, bool aOpen, params byte[][] aExchanges)
        {
            // A fresh identifier per call keeps connections apart, and FindConnectionView uses it
            // to retrieve the view at the end.
            Guid lId = Guid.NewGuid();
            DateTime lStart = DateTime.Now;
            // The connection opens with zero byte counts. lStart is reused as the close event's
            // start time.
            aSession.ConnectionOpenned(new ConnectionStatusEventArgs("127.0.0.1:40000", lId, 0, 0, lStart, lStart, 0));
            // Running totals: even exchanges add to lIn as the client's bytes
            // (ReceivedDataEventArgs), odd ones add to lOut as the server's (SentDataEventArgs).
            long lIn = 0, lOut = 0;
            // With exchange lengths 10, 20, 30 and 40, the events carry (in, out) = (10,0),
            // (10,20), (40,20) and (40,60). These are the cumulative totals after each chunk, and
            // the close event repeats the last pair.
            for (int i = 0; i < aExchanges.Length; i++)
                aSession.ConnectionStatusChanged(i % 2 == 0 ? new ReceivedDataEventArgs("127.0.0.1:40000", lId, lIn += aExchanges[i].Length, lOut, aExchanges[i])
                    : (ConnectionStatusEventArgs)new SentDataEventArgs("127.0.0.1:40000", lId, lIn, lOut += aExchanges[i].Length, aExchanges[i]));
            // With aOpen the connection stays active, which the tests use for ActiveConnections
            // and for requests that join the statistics only once closed.
            if (!aOpen)
                aSession.ConnectionClosed(new ConnectionStatusEventArgs("127.0.0.1:40000", lId, lIn, lOut, lStart, DateTime.Now, 7));
            // Returns the session's own view object, the one that grids bind and statistics hold.
            return aSession.FindConnectionView(lId);
        }

        /// <summary>Two GetUser calls on one keep-alive connection, and a picture.</summary>
        static ConnectionView[] CaptureSample(ProfileSession aSession) => new[]
        {
            Capture(aSession, false, Http(SoapCall, "<a/>"), Http(XmlAnswer, "<r>1</r>"), Http(SoapCall, "<abcd/>"), Http(XmlAnswer, "<r>12345</r>")),
            Capture(aSession, false, B("GET /logo.png HTTP/1.1\r\n\r\n"), Join("HTTP/1.1 200 OK\r\nContent-Type: image/png\r\n\r\n", new byte[] { 0x89, 0x50, 0, 0xFF })),
        };

        /// <summary>The values of the row's cells in the columns bound to the given properties.</summary>
        static string[] Cells(DataGridView aGrid, int aRow, params string[] aProperties) => aProperties.Select(p => Convert.ToString(
            aGrid.Rows[aRow].Cells.Cast<DataGridViewCell>().First(c => aGrid.Columns[c.ColumnIndex].DataPropertyName == p).Value)).ToArray();

        /// <summary>
        /// Fills an 800 by 600 form with the control and shows it, so grids and charts get a
        /// visible window and a layout. Callers dispose the returned form in their restoring steps.
        /// </summary>
        static Form Host(Control aControl)
        {
            aControl.Dock = DockStyle.Fill;
            Form lForm = new Form { ClientSize = new Size(800, 600), Controls = { aControl } };
            lForm.Show();
            return lForm;
        }

        /// <summary>
        /// Finds a non-public FrmMain instance method that takes one ProfileSession and invokes it
        /// on Core.FrmMain. If no such method exists, GetMethod returns null and the call throws
        /// NullReferenceException.
        /// </summary>
        static void CallFrmMain(string aName, ProfileSession aSession) => typeof(FrmMain)
            .GetMethod(aName, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(ProfileSession) }, null).Invoke(Core.FrmMain, new[] { aSession });

        /// <summary>Runs the test's steps on the UI thread, then, whatever happens, the restoring ones.</summary>
        static void Run(Action aTest, Action aRestore)
        {
            // The restoring steps sit in finally, so shared state is put back even when an
            // assertion in aTest throws. An exception from aRestore would then replace the test's
            // own.
            try
            {
                Ui.Run(aTest);
            }
            finally
            {
                Ui.Run(aRestore);
            }
        }

        /// <summary>Opens a modal dialog from the UI thread and returns it once shown.</summary>
        static T OpenDialog<T>(Action aOpen, out IAsyncResult aOpening) where T : Form
        {
            // Control.BeginInvoke posts aOpen to the main form's thread and returns at once, so a
            // modal dialog opened inside aOpen does not block the test. aOpening is kept so that
            // Close can end the call.
            aOpening = Ui.Main.BeginInvoke(aOpen);
            T lDialog = null;
            // lDialog is assigned inside the condition, so the form that met it, visible, is the
            // one returned. The first open form of type T is taken.
            Ui.WaitFor(() => (lDialog = Application.OpenForms.OfType<T>().FirstOrDefault()) != null && lDialog.Visible, typeof(T).Name);
            return lDialog;
        }

        /// <summary>
        /// Takes field names and texts in pairs and sets them through Invoke on the dialog's
        /// thread. An odd count reads past the array's end and throws.
        /// </summary>
        static void SetTexts(Form aDialog, params string[] aFieldsAndTexts) => aDialog.Invoke(new Action(() =>
        {
            for (int i = 0; i < aFieldsAndTexts.Length; i += 2)
                Ui.Field<TextBox>(aDialog, aFieldsAndTexts[i]).Text = aFieldsAndTexts[i + 1];
        }));

        /// <summary>Clicks the dialog's button and waits until what opened it has returned.</summary>
        static void Close(Form aDialog, string aButton, IAsyncResult aOpening)
        {
            // Invoke returns once the click has been handled. EndInvoke then blocks until aOpen
            // has returned, which only happens after the modal dialog closes.
            aDialog.Invoke(new Action(() => Ui.Field<Button>(aDialog, aButton).PerformClick()));
            Ui.Main.EndInvoke(aOpening);
        }

        /// <summary>
        /// A request counts in the method, content and URL statistics only once its connection
        /// closes. Excluding and including move it out and back, removal drops it, and Clear
        /// empties everything.
        /// </summary>
        [Fact]
        public void SessionStatisticsFollowRequestsAsTheyCloseAndAreExcludedIncludedRemovedOrCleared()
        {
            Ui.Run(() => { });
            ProfileSession lSession = new ProfileSession("stats");
            ConnectionView[] lConnections = CaptureSample(lSession);
            // Content-Length 2 matches the two-byte body "ok". The full answer length is the
            // TotalBytesSent expected for /open once it closes.
            byte[] lOpenAnswer = B("HTTP/1.1 200 OK\r\nContent-Length: 2\r\n\r\nok");
            // Left open, so its /open request is missing from the URL statistics until
            // CloseAllConnections.
            ConnectionView lOpen = Capture(lSession, true, B("GET /open HTTP/1.1\r\n\r\n"), lOpenAnswer);
            // The open request is the grid's current row: it shows the notice until it closes.
            lOpen.Requests[0].Analyse();
            // Both GetUser calls come from one keep-alive connection, so excluding or removing one
            // leaves the other in the same connection.
            RequestConnectionView lFirst = lConnections[0].Requests[0], lSecond = lConnections[0].Requests[1];
            Assert.Equal(new[] { "GetUser=2" }, Names(lSession.WebMethodRequestInfoList));
            // Two XML answers and one picture. The open connection's answer carries no content
            // type.
            Assert.Equal(new[] { "text/xml=2", "image/png=1" }, Names(lSession.WebContentInfoList));
            Assert.Equal(new[] { "/svc.asmx=2", "/logo.png=1" }, Names(lSession.WebUrlInfoList));
            StatInfo lGetUser = lSession.WebMethodRequestInfoList[0];
            // Received bytes are the client's, so the GetUser total sums both SOAP requests. Sent
            // bytes are the answers, so the answer with the 8-character body is the minimum and
            // the one with the 12-character body is the maximum.
            Assert.Equal(new long[] { Http(SoapCall, "<a/>").Length + Http(SoapCall, "<abcd/>").Length, Http(XmlAnswer, "<r>1</r>").Length, Http(XmlAnswer, "<r>12345</r>").Length },
                new[] { lGetUser.TotalBytesReceived, lGetUser.MinBytesSent, lGetUser.MaxBytesSent });
            // Session duration is the sum of every request's duration. Received bytes cover every
            // connection, including the open one that the statistics still leave out.
            Assert.Equal(new[] { lSession.Requests.Sum(r => r.Duration), lConnections.Sum(c => c.BytesReceived) + lOpen.BytesReceived },
                new[] { lSession.SessionDuration, lSession.SessionReceivedBytes });
            // With the first call excluded one GetUser call remains, and the minimum is recomputed
            // from what is left: only the larger answer.
            lSession.ExcludeConnectionView(lFirst);
            Assert.Equal(new[] { "GetUser=1" }, Names(lSession.WebMethodRequestInfoList));
            Assert.Equal(Http(XmlAnswer, "<r>12345</r>").Length, lSession.WebMethodRequestInfoList[0].MinBytesSent);
            // Including it again restores the count of two.
            lSession.IncludeConnectionView(lFirst);
            Assert.Equal(new[] { "GetUser=2" }, Names(lSession.WebMethodRequestInfoList));
            // Excluding a connection marks each of its requests excluded, so the picture's URL
            // leaves the URL list.
            lSession.ExcludeConnectionView(lConnections[1]);
            Assert.True(lConnections[1].Requests[0].Excluded);
            Assert.Equal(new[] { "/svc.asmx=2" }, Names(lSession.WebUrlInfoList));
            // Closing the open connection lets its request join the statistics, listed after
            // /svc.asmx.
            lSession.CloseAllConnections();
            Assert.Equal(new[] { "/svc.asmx=2", "/open=1" }, Names(lSession.WebUrlInfoList));
            Assert.Equal(lOpenAnswer.Length, lSession.WebUrlInfoList[1].TotalBytesSent);
            Assert.Empty(lSession.ActiveConnections);
            // Removing one request takes it out of its connection's list and out of the
            // statistics. The other GetUser call remains.
            lSession.RemoveConnectionView(lSecond);
            Assert.Equal(new[] { "GetUser=1" }, Names(lSession.WebMethodRequestInfoList));
            Assert.DoesNotContain(lSecond, lConnections[0].Requests);
            // Removing the whole connection drops its remaining call, which empties the method
            // list.
            lSession.RemoveConnectionView(lConnections[0]);
            Assert.Empty(lSession.WebMethodRequestInfoList);
            Assert.Equal(new[] { lConnections[1], lOpen }, lSession.Connections);
            // What remains is the picture's request and the formerly open connection's request.
            Assert.Equal(2, lSession.Requests.Count);
            // Clear empties connections, requests and statistics together.
            lSession.Clear();
            Assert.Empty(lSession.Connections.Concat(lSession.Requests).Concat<object>(lSession.WebUrlInfoList));
        }

        /// <summary>
        /// Uses Core.MonitoringSession, so the restoring steps remove the captured connections,
        /// reset the inspectors' list and view, and detach the frame.
        /// </summary>
        [Fact]
        public void StatisticsFrameShowsFiguresChartAndDetailsAndItsMenusActOnTheSelectedCall()
        {
            ConnectionView[] lConnections = null;
            FreStatistics lFrame = null;
            Form lHost = null;
            // Kept so that the restoring steps can put the view back after View detail switches to
            // the inspectors.
            UIView lView = Ui.Run(() => Core.View);
            Run(() =>
            {
                ProfileSession lSession = Core.MonitoringSession;
                // Fed once before, so that no call waits for the JIT: each takes 0 ms.
                CaptureSample(new ProfileSession());
                lConnections = CaptureSample(lSession);
                // Shown on an empty session first, as at start, then on the captured one.
                lFrame = new FreStatistics();
                lFrame.LoadOptions();
                lFrame.CurrentSession = new ProfileSession();
                lHost = Host(lFrame);
                // The content-type tab is selected while the session is still empty, so the later
                // switch to the captured session is checked on a tab already showing.
                Ui.Field<TabControl>(lFrame, "tcStats").SelectedTab = Ui.Field<TabPage>(lFrame, "tpWebContentInfos");
                lFrame.CurrentSession = lSession;
                lFrame.SetControlStates();
                lFrame.Visible = true;
                // Both figures come straight from the session. A few hundred bytes show as 0.00 MB
                // at two decimals.
                Assert.Equal(lSession.Connections.Count.ToString(), Ui.Field<Label>(lFrame, "lblConnectionCount").Text);
                Assert.Equal(string.Format("{0} byte(s) - [0.00 MB]", lSession.SessionReceivedBytes), Ui.Field<Label>(lFrame, "lblTotalBytesIn").Text);
                // The chart of the calls per content type.
                Ui.Field<ComboBox>(lFrame, "cbChartGroup").SelectedIndex = 3;
                Ui.Field<ComboBox>(lFrame, "cbChartType").SelectedIndex = 1;
                var lChart = Ui.Field<System.Drawing.PieChart.PieChartControl>(lFrame, "Chart");
                // Texts, Values and ToolTips are parallel arrays, so a slice is found by its text
                // and read at the same index.
                int lSlice = Array.IndexOf(lChart.Texts, "text/xml");
                // Call counts per content type, as decimals: two XML answers and one picture.
                Assert.Equal(new[] { 2m, 1m }, new[] { lChart.Values[lSlice], lChart.Values[Array.IndexOf(lChart.Texts, "image/png")] });
                Assert.StartsWith("text/xml - 2 calls (", lChart.ToolTips[lSlice]);
                // The chart of durations, where every call took 0 ms.
                Ui.Field<ComboBox>(lFrame, "cbChartGroup").SelectedIndex = 0;
                Assert.StartsWith("text/xml - ", lChart.ToolTips[Array.IndexOf(lChart.Texts, "text/xml")]);
                // The calls of text/xml: each row shows its call, and the menus act on it (A.8).
                DataGridView lMaster = Ui.Field<DataGridView>(lFrame, "dvWebContentInfos"), lDetails = Ui.Field<DataGridView>(lFrame, "dvWebContentInfoDetails");
                // Making the text/xml row current makes the details grid list that group's calls.
                lMaster.CurrentCell = lMaster.Rows.Cast<DataGridViewRow>().First(r => ((StatInfo)r.DataBoundItem).StatName == "text/xml").Cells[0];
                // lCall is the second GetUser call and lOther the first. Both answers are
                // text/xml.
                RequestConnectionView lCall = lConnections[0].Requests[1], lOther = lConnections[0].Requests[0];
                // Finds a call's row in the details grid by its bound object rather than by
                // position.
                Func<ConnectionView, int> lRow = c => lDetails.Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem == c).Index;
                Assert.Equal(new[] { lCall.BytesReceived.ToString(), "/svc.asmx" }, Cells(lDetails, lRow(lCall), "BytesReceived", "WebUrl"));
                lDetails.CurrentCell = lDetails.Rows[lRow(lCall)].Cells[0];
                // The Opening handler is called directly to set the menu items' states for the
                // current detail row, as if the menu were opening.
                Ui.Call(lFrame, "cmStatsDetails_Opening", null, new System.ComponentModel.CancelEventArgs());
                // For an included call only Exclude is enabled.
                Assert.Equal(new[] { true, false }, new[] { "mnuExcludeFromStatistics", "mnuIncludeInStatistics" }.Select(m => Ui.Field<ToolStripMenuItem>(lFrame, m).Enabled));
                // An unflagged call offers "Add flag", and clicking it flags the call.
                Assert.Equal("Add flag", Ui.Field<ToolStripMenuItem>(lFrame, "mnuFlag").Text);
                Ui.Field<ToolStripMenuItem>(lFrame, "mnuFlag").PerformClick();
                Assert.True(lCall.Flagged);
                // View detail selects the call in the inspectors.
                Ui.Field<ToolStripMenuItem>(lFrame, "mnuViewDetail").PerformClick();
                Assert.Equal(UIView.Inspectors, Core.View);
                Assert.Equal(InspectorConnection.DetailledRequest, Core.FrmMain.FreInspectors.InspectorConnectionView);
                Assert.Same(lCall, Core.FrmMain.FreInspectors.CurrentConnectionView);
                // The master grid paints its figures again after an action and after new traffic.
                int lPaints = 0;
                // Counts invalidations of the master grid from here on.
                lMaster.Invalidated += (s, e) => lPaints++;
                Ui.Field<ToolStripMenuItem>(lFrame, "mnuExcludeFromStatistics").PerformClick();
                Assert.True(lCall.Excluded);
                // An excluded call leaves the details grid at once.
                Assert.DoesNotContain(lDetails.Rows.Cast<DataGridViewRow>(), r => r.DataBoundItem == lCall);
                Assert.True(lPaints > 0, "repainted after the exclusion");
                lPaints = 0;
                // A newly closed connection on the monitoring session must repaint the master grid
                // too, with no menu action involved.
                Capture(lSession, false, B("GET /logo.png HTTP/1.1\r\n\r\n"), B("HTTP/1.1 200 OK\r\nContent-Type: image/png\r\n\r\n"));
                Assert.True(lPaints > 0, "repainted after new traffic");
                // lOther is still listed, since only lCall was excluded.
                lDetails.CurrentCell = lDetails.Rows[lRow(lOther)].Cells[0];
                Ui.Field<ToolStripMenuItem>(lFrame, "mnuRemoveConnectionView").PerformClick();
                // Removal takes the call out of the session's requests and out of every content
                // group. With lCall excluded, text/xml has no call left.
                Assert.DoesNotContain(lOther, lSession.Requests.Concat(lSession.WebContentInfoList.SelectMany(s => s.Calls)));
                // Its group is gone: the details list the calls of the row now highlighted.
                Assert.Equal(((StatInfo)lMaster.CurrentRow.DataBoundItem).Calls, lDetails.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem));
            }, () =>
            {
                // lConnections is still null if the steps failed before capturing, hence the empty
                // array.
                foreach (ConnectionView lConnection in lConnections ?? new ConnectionView[0])
                    Core.MonitoringSession.RemoveConnectionView(lConnection);
                // Puts the inspectors back on the all-connections list.
                Ui.Call(Core.FrmMain, "mnuViewAllConnections_Click", null, EventArgs.Empty);
                Core.View = lView;
                // The frame is detached from the session before its host is disposed. lHost is set
                // only after lFrame exists, so this check also covers a null lFrame.
                if (lHost != null)
                    lFrame.CurrentSession = null;
                lHost?.Dispose();
            });
        }

        /// <summary>
        /// Compares two sessions by URL: per-URL call counts and a summary of calls, duration and
        /// bytes.
        /// </summary>
        [Fact]
        public void CompareSummarizesTwoSessions()
        {
            // These sessions are added to Core.Sessions only for the test and removed afterwards.
            ProfileSession lFirst = new ProfileSession("Compare #1"), lSecond = new ProfileSession("Compare #2");
            Form lHost = null;
            Run(() =>
            {
                CaptureSample(lFirst);
                Capture(lSecond, false, Http(SoapCall, "<a/>"), Http(XmlAnswer, "<r>1</r>"));
                Capture(lSecond, false, B("GET /other HTTP/1.1\r\n\r\n"), B("HTTP/1.1 200 OK\r\n\r\n"));
                FreCompare lFrame = new FreCompare();
                lHost = Host(lFrame);
                Core.Sessions.AddRange(new[] { lFirst, lSecond });
                lFrame.LoadOptions();
                lFrame.SetControlStates();
                lFrame.Visible = true;
                Ui.Field<ComboBox>(lFrame, "cbSession1").SelectedItem = lFirst;
                Ui.Field<ComboBox>(lFrame, "cbSession2").SelectedItem = lSecond;
                // Index 2 compares by URL, as the StatName values asserted below show.
                Ui.Field<ComboBox>(lFrame, "cbType").SelectedIndex = 2;
                Ui.Field<Button>(lFrame, "butCompare").PerformClick();
                DataGridView lAll = Ui.Field<DataGridView>(lFrame, "dvCompareAll"), lSummary = Ui.Field<DataGridView>(lFrame, "dvCompareSummary");
                // Each row is a URL with its call count in the first and second session. A URL
                // absent from one session shows 0 there.
                Assert.Equal(new[] { "/svc.asmx 2 1", "/logo.png 1 0", "/other 0 1" }, lAll.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", Cells(lAll, r.Index, "StatName", "Call1", "Call2"))));
                Assert.Equal(new[] { "Calls", "Duration", "Bytes in", "Bytes out" }, lSummary.Rows.Cast<DataGridViewRow>().Select(r => Cells(lSummary, r.Index, "Title")[0]));
                // Calls: 3 in the first session (two GetUser calls and the picture) and 2 in the
                // second. The difference is 1, and the percentage is taken against the second
                // session: 1 / 2 = +50.00 %. FormattedValue is read, so the grid's formatting is
                // checked as well.
                Assert.Equal(new[] { "3", "2", "1", "+50.00 %" }, new[] { "Value1", "Value2", "Difference", "DifferencePercent" }.Select(p => Convert.ToString(
                    lSummary.Rows[0].Cells.Cast<DataGridViewCell>().First(c => lSummary.Columns[c.ColumnIndex].DataPropertyName == p).FormattedValue)));
                // The third summary row, Bytes in, holds the difference of the two sessions'
                // received bytes.
                Assert.Equal((lFirst.SessionReceivedBytes - lSecond.SessionReceivedBytes).ToString(), Cells(lSummary, 2, "Difference")[0]);
            }, () =>
            {
                // Removes only these two sessions and leaves any other open session in place.
                Core.Sessions.RemoveAll(s => s == lFirst || s == lSecond);
                lHost?.Dispose();
            });
        }

        /// <summary>
        /// Each view menu rebinds the inspectors' grid to the matching session list and updates the
        /// checked item, tab text, count label and rows.
        /// </summary>
        [Fact]
        public void EachConnectionViewBindsItsListOfTheSession()
        {
            List<ConnectionView> lAdded = new List<ConnectionView>();
            FrmMain lMain = Ui.Main;
            FreInspectors lFrame = lMain.FreInspectors;
            ProfileSession lSession = null, lOther = new ProfileSession("other");
            Run(() =>
            {
                lSession = Core.MonitoringSession;
                DataGridView lGrid = Ui.Field<DataGridView>(lFrame, "dvConnectionView");
                // The frame count before another session's tab opens. After that session closes,
                // both counts must be back at this value.
                int lFrames = Core.SessionInspectors.Count;
                // Another session's tab is open meanwhile: only the monitoring frame names its tab.
                CallFrmMain("LoadSession", lOther);
                lAdded.AddRange(CaptureSample(lSession));
                // An open connection, so the active list is not empty.
                lAdded.Add(Capture(lSession, true, B("GET /open HTTP/1.1\r\n\r\n")));
                // Each tuple holds the menu item, the list it binds, the expected tab text and the
                // count label's prefix.
                foreach (var lView in new[]
                {
                    Tuple.Create("mnuViewAllRequests", (IList)lSession.Requests, "Monitoring - detailled requests", "Requests: "),
                    Tuple.Create("mnuViewAllConnections", (IList)lSession.Connections, "Monitoring - all connections", "Connections: "),
                    Tuple.Create("mnuViewActiveConnections", (IList)lSession.ActiveConnections, "Monitoring - active connections", "Connections: "),
                })
                {
                    // Each switch leaves a longer list whose last row is current.
                    lGrid.CurrentCell = lGrid.Rows[lGrid.Rows.Count - 1].Cells[0];
                    Ui.Call(lMain, lView.Item1 + "_Click", null, EventArgs.Empty);
                    // Assert.Same checks that the session's own list object is bound, not a copy.
                    Assert.Same(lView.Item2, Ui.Field<BindingSource>(lFrame, "bsConnectionViews").DataSource);
                    Assert.True(Ui.Field<ToolStripMenuItem>(lMain, lView.Item1).Checked);
                    Assert.Equal(lView.Item3, lMain.MonitoringTabText);
                    // The label is the prefix followed by the list's count.
                    Assert.Equal(lView.Item4 + lView.Item2.Count, Ui.Field<ToolStripStatusLabel>(lFrame, "lblCount").Text);
                    Assert.Equal(lView.Item2.Count, lGrid.Rows.Count);
                    // Each row shows its own view's values, whatever the type of the views listed.
                    ConnectionView lLast = (ConnectionView)lView.Item2[lView.Item2.Count - 1];
                    // The last row must show the last item's values, whether the list holds
                    // requests or connections.
                    Assert.Equal(new[] { lLast.Source, lLast.BytesReceived.ToString() }, Cells(lGrid, lGrid.Rows.Count - 1, "Source", "BytesReceived"));
                }
                // Back to the requests view, which has no details tab.
                Ui.Call(lMain, "mnuViewAllRequests_Click", null, EventArgs.Empty);
                Assert.DoesNotContain(Ui.Field<TabPage>(lFrame, "tpDetails"), Ui.Field<TabControl>(lFrame, "tcView").TabPages.Cast<TabPage>());
                // A closed session's frames are no longer refreshed.
                CallFrmMain("CloseSession", lOther);
                // CloseSession removes the other session's inspector and statistics frames.
                Assert.Equal(new[] { lFrames, lFrames }, new[] { Core.SessionInspectors.Count, Core.SessionStatistics.Count });
            }, () =>
            {
                // The other session is closed here only if the steps stopped before closing it.
                if (Core.Sessions.Contains(lOther))
                    CallFrmMain("CloseSession", lOther);
                // Removes only what this test captured from the monitoring session.
                lAdded.ForEach(lSession.RemoveConnectionView);
                Ui.Call(lMain, "mnuViewAllConnections_Click", null, EventArgs.Empty);
            });
        }

        /// <summary>
        /// One line per view: type, identifier, source, status, byte counts, exclusion, request
        /// count and the kept bytes in Base64. Two views compare equal only if all of these match.
        /// </summary>
        static string Describe(ConnectionView aView) => string.Join("|", aView.GetType().Name, aView.ConnectionID, aView.Source, aView.Status, aView.BytesReceived, aView.BytesSent,
            aView.Excluded, aView.Requests.Count, Convert.ToBase64String(BusinessHelper.GetData(aView.ReceivedData, 0, 0)), Convert.ToBase64String(BusinessHelper.GetData(aView.SentData, 0, 0)));

        /// <summary>Makes the session the monitoring one, as New session does.</summary>
        static void Monitor(ProfileSession aSession)
        {
            // Updates the monitoring session, both frames and the first session tab's Tag
            // together, the places the tests read the monitoring session from.
            Core.MonitoringSession = aSession;
            Core.FrmMain.FreInspectors.CurrentSession = aSession;
            Core.FrmMain.FreStatistics.CurrentSession = aSession;
            Ui.Field<TabControl>(Core.FrmMain, "tcInspectorSessions").TabPages[0].Tag = aSession;
        }

        /// <summary>
        /// A session is saved to a temporary file, closed, reopened from the recent files, renamed
        /// and saved by Close all. The finally block restores the monitoring session and the recent
        /// files.
        /// </summary>
        [Fact]
        public void SessionsAreMadeSavedClosedReopenedFromRecentFilesRenamedAndClosedAll()
        {
            // A unique file in the temporary folder, deleted in the finally block.
            string lFile = Path.Combine(Path.GetTempPath(), "tcpspy-session-" + Guid.NewGuid() + ".xml");
            FrmMain lMain = Ui.Main;
            TabControl lTabs = Ui.Field<TabControl>(lMain, "tcInspectorSessions");
            ProfileSession lMonitoring = null, lCaptured = new ProfileSession("captured"), lLoaded = null;
            string[] lRecent = null;
            IAsyncResult lOpening;
            try
            {
                Ui.Run(() =>
                {
                    // The recent files and the monitoring session are kept for the finally block.
                    lRecent = Core.Options.MRU.Items;
                    lMonitoring = Core.MonitoringSession;
                    Monitor(lCaptured);
                    // The picture's connection is excluded before saving, and Describe includes
                    // Excluded, so the exclusion must survive the reload.
                    lCaptured.ExcludeConnectionView(CaptureSample(lCaptured)[1]);
                    lMain.FreInspectors.InsertMarker();
                    // New session: the captured one moves to a tab of its own.
                    Ui.Call(lMain, "mnuNewSession_Click", null, EventArgs.Empty);
                    // The new monitoring session starts empty and the inspectors show it. The
                    // captured session is last in Core.Sessions and still modified.
                    Assert.Empty(Core.MonitoringSession.Connections);
                    Assert.Equal(new object[] { Core.MonitoringSession, lCaptured, true }, new object[] { lMain.FreInspectors.CurrentSession, Core.Sessions.Last(), lCaptured.Modified });
                    // Selecting the last tab makes the captured session the one the session menu
                    // items act on.
                    lTabs.SelectedIndex = lTabs.TabCount - 1;
                });
                // Closed unsaved, it asks for a file: cancelled, the session stays open and modified.
                Close(OpenDialog<FrmSession>(() => Ui.Call(lMain, "mnuCloseSession_Click", null, EventArgs.Empty), out lOpening), "butCancel", lOpening);
                Ui.Run(() => Assert.Equal(new object[] { lCaptured, true }, new object[] { Core.Sessions.Last(), lCaptured.Modified }));
                // Save as: a file name is required, then the session is written there.
                FrmSession lDialog = OpenDialog<FrmSession>(() => Ui.Call(lMain, "mnuSaveSessionAs_Click", null, EventArgs.Empty), out lOpening);
                // A file name of a single space counts as missing.
                SetTexts(lDialog, "txtName", "Saved session", "txtFileName", " ");
                // The click is posted and ended only after the message box it raises has been
                // found and closed, because that box is modal inside the click handler.
                IAsyncResult lClick = lDialog.BeginInvoke(new Action(() => Ui.Field<Button>(lDialog, "butOK").PerformClick()));
                Form lMessage = null;
                // The message box is found by its type name.
                Ui.WaitFor(() => (lMessage = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null, "the refusal");
                lMessage.Invoke(new Action(lMessage.Close));
                lDialog.EndInvoke(lClick);
                // After the refusal the dialog is still open, so the file name can be corrected in
                // it.
                Assert.True(lDialog.Visible);
                SetTexts(lDialog, "txtFileName", lFile);
                Close(lDialog, "butOK", lOpening);
                Ui.Run(() =>
                {
                    // The tab takes the name given in the dialog, and saving clears Modified.
                    Assert.Equal(new object[] { "Saved session", false }, new object[] { lTabs.SelectedTab.Text, lCaptured.Modified });
                    Ui.Call(lMain, "mnuCloseSession_Click", null, EventArgs.Empty);
                    Assert.DoesNotContain(lCaptured, Core.Sessions);
                    // Closing a saved session puts its file first in the recent files.
                    Assert.Equal(lFile, Core.Options.MRU.Items[0]);
                    // Reopened from the recent files: the same connections, requests and bytes.
                    Ui.Field<ToolStripMenuItem>(lMain, "mnuMRU").DropDownItems[0].PerformClick();
                    lLoaded = Core.Sessions.Last();
                    Assert.Equal(new[] { "Saved session", lFile, "Saved session" }, new[] { lLoaded.Name, lLoaded.FileName, lTabs.TabPages[lTabs.TabCount - 1].Text });
                    // While the session is open, its file is absent from the recent list.
                    Assert.DoesNotContain(lFile, Core.Options.MRU.Items);
                    // Describe includes the Base64 data and the exclusion, so both must match
                    // after the XML round trip.
                    Assert.Equal(lCaptured.Connections.Concat(lCaptured.Requests).Select(Describe), lLoaded.Connections.Concat(lLoaded.Requests).Select(Describe));
                    // Statistics rebuilt from the loaded data give the same groups and counts.
                    Assert.Equal(Names(lCaptured.WebUrlInfoList.Concat(lCaptured.WebContentInfoList)), Names(lLoaded.WebUrlInfoList.Concat(lLoaded.WebContentInfoList)));
                    lTabs.SelectedIndex = lTabs.TabCount - 1;
                });
                // Properties rename it (no file name there); Close all saves it, as it is modified.
                lDialog = OpenDialog<FrmSession>(() => Ui.Call(lMain, "mnuSessionProperties_Click", null, EventArgs.Empty), out lOpening);
                Assert.False((bool)lDialog.Invoke(new Func<bool>(() => Ui.Field<TextBox>(lDialog, "txtFileName").Visible)));
                SetTexts(lDialog, "txtName", "Renamed");
                Close(lDialog, "butOK", lOpening);
                Ui.Run(() =>
                {
                    Assert.Equal(new object[] { "Renamed", true }, new object[] { lTabs.TabPages[lTabs.TabCount - 1].Text, lLoaded.Modified });
                    // The file read back carries the new name, so Close all wrote the reopened
                    // session to its own file.
                    Ui.Call(lMain, "mnuCloseAll_Click", null, EventArgs.Empty);
                    Assert.Single(Core.Sessions);
                    Assert.Equal("Renamed", ((ProfileSession)SerializationUtils.LoadObjectFromFile(lFile, typeof(ProfileSession))).Name);
                });
            }
            finally
            {
                Ui.Run(() =>
                {
                    // Back to the monitoring session and the recent files the test found.
                    Core.Sessions.Skip(1).ToList().ForEach(s => s.Modified = false);
                    Ui.Call(lMain, "mnuCloseAll_Click", null, EventArgs.Empty);
                    if (lMonitoring != null)
                        Monitor(lMonitoring);
                    // lRecent is null if the steps failed before reading it; the current list is
                    // kept then.
                    Core.Options.MRU.Items = lRecent ?? Core.Options.MRU.Items;
                    // Refreshes the recent-file menu and the main form's control states after the
                    // lists change.
                    Core.Options.MRU.UpdateControls();
                    lMain.SetControlStates();
                });
                // Deleted only after the sessions are closed.
                File.Delete(lFile);
            }
        }

        /// <summary>
        /// Trigger settings are stored through Core.Options, survive serialization, and colour the
        /// inspector grid's cells of connections at or above each limit.
        /// </summary>
        [Fact]
        public void TriggersAreStoredAndLoadedAndColourTheCellsTheyMatch()
        {
            FrmMain lMain = Ui.Main;
            Option lOptions = Core.Options;
            // lKept loads the options before any change and stores them again in the restoring
            // steps.
            FreTriggers lKept = null;
            List<ConnectionView> lAdded = new List<ConnectionView>();
            Run(() =>
            {
                (lKept = new FreTriggers()).LoadOptions();
                // The main form's own trigger frame, whose controls write into Core.Options.
                FreTriggers lFrame = Ui.Field<FreTriggers>(lMain, "FreTriggers");
                // Each change is stored at once.
                Ui.Field<Button>(lFrame, "butSentColor").ForeColor = Color.FromArgb(255, 1, 2, 3);
                Ui.Field<NumericUpDown>(lFrame, "nudSent").Value = 100;
                Ui.Field<NumericUpDown>(lFrame, "nudReceived").Value = 50;
                Ui.Field<NumericUpDown>(lFrame, "nudDuration").Value = 0;
                Ui.Field<CheckBox>(lFrame, "chkEnableTriggers").Checked = true;
                // Stored through the options file and back; LoadOptions shows what is stored.
                lOptions.ReceivedDataTriggerColor = Color.Purple;
                Option lRead = (Option)SerializationUtils.LoadObjectFromString(SerializationUtils.SaveObjectToString(lOptions), typeof(Option), false);
                // The sent colour is compared by ToArgb because Color equality also compares
                // whether a colour is named. Only the channel values matter here.
                Assert.Equal(new object[] { true, 100, 50, 0, Color.FromArgb(255, 1, 2, 3).ToArgb(), Color.Purple },
                    new object[] { lRead.EnableTriggers, lRead.SentDataTrigger, lRead.ReceivedDataTrigger, lRead.DurationTrigger, lRead.SentDataTriggerColor.ToArgb(), lRead.ReceivedDataTriggerColor });
                // The Purple set directly on the options shows on the received-colour button after
                // LoadOptions.
                lFrame.LoadOptions();
                Assert.Equal(Color.Purple, Ui.Field<Button>(lFrame, "butReceivedColor").ForeColor);
                // The cells at or above a limit take its colour; a limit of 0 is off.
                lAdded.Add(Capture(Core.MonitoringSession, false, B(new string('a', 50)), B(new string('b', 100))));
                // 49 and 99, one below each limit, so neither cell is coloured.
                lAdded.Add(Capture(Core.MonitoringSession, false, B(new string('a', 49)), B(new string('b', 99))));
                // A duration of 1 against a duration limit of 0, which is off, so the duration
                // cell stays uncoloured.
                lAdded.ForEach(c => c.Duration = 1);
                DataGridView lGrid = Ui.Field<DataGridView>(lMain.FreInspectors, "dvConnectionView");
                // Calls the grid's CellFormatting handler for the given view's cell in the column
                // bound to the property, with a fresh style. It returns the fore colour the
                // handler set; Color.Empty means the handler left it alone.
                Func<ConnectionView, string, Color> lColour = (c, p) =>
                {
                    var e = new DataGridViewCellFormattingEventArgs(lGrid.Columns.Cast<DataGridViewColumn>().First(x => x.DataPropertyName == p).Index,
                        lGrid.Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem == c).Index, null, typeof(string), new DataGridViewCellStyle());
                    Ui.Call(lMain.FreInspectors, "dvConnectionView_CellFormatting", lGrid, e);
                    return e.CellStyle.ForeColor;
                };
                Assert.Equal(new[] { lOptions.SentDataTriggerColor, Color.Purple, Color.Empty }, new[] { lColour(lAdded[0], "BytesSent"), lColour(lAdded[0], "BytesReceived"), lColour(lAdded[0], "Duration") });
                Assert.Equal(new[] { Color.Empty, Color.Empty }, new[] { lColour(lAdded[1], "BytesSent"), lColour(lAdded[1], "BytesReceived") });
            }, () =>
            {
                // Removes the test's connections from the monitoring session.
                lAdded.ForEach(Core.MonitoringSession.RemoveConnectionView);
                // lKept still holds the values loaded before the changes. SaveOptions stores them
                // again, and the main frame then reloads them.
                lKept.SaveOptions();
                lKept.Dispose();
                Ui.Field<FreTriggers>(lMain, "FreTriggers").LoadOptions();
            });
        }

        /// <summary>
        /// Writes the ASCII text through GZip or Deflate. The using block closes the compressor so
        /// its final block is written before ToArray, which MemoryStream still allows once closed.
        /// </summary>
        static byte[] Compress(string aText, bool aGzip)
        {
            MemoryStream lStream = new MemoryStream();
            using (Stream lZip = aGzip ? (Stream)new GZipStream(lStream, CompressionMode.Compress) : new DeflateStream(lStream, CompressionMode.Compress))
                lZip.Write(B(aText), 0, aText.Length);
            return lStream.ToArray();
        }

        /// <summary>
        /// A blank PNG of the given size, so the picture inspector has a real image to load.
        /// </summary>
        static byte[] Png(int aWidth, int aHeight)
        {
            MemoryStream lStream = new MemoryStream();
            using (Bitmap lBitmap = new Bitmap(aWidth, aHeight))
                lBitmap.Save(lStream, ImageFormat.Png);
            return lStream.ToArray();
        }

        /// <summary>
        /// A POST with a small XML body, answered by the given headers and raw body. The blank line
        /// after the headers is added here, so each header in aHeaders must end with CRLF.
        /// </summary>
        static ConnectionView Answered(ProfileSession aSession, string aHeaders, byte[] aBody) => Capture(aSession, false,
            Http("POST /svc HTTP/1.1\r\nContent-Length: {0}\r\n\r\n{1}", "<?xml version=\"1.0\"?><q>1</q>"), Join("HTTP/1.1 200 OK\r\n" + aHeaders + "\r\n", aBody));

        /// <summary>
        /// Hex, XML, decompressed and picture inspectors each show the captured bodies and report
        /// missing, invalid or unkept data in their panes.
        /// </summary>
        [Fact]
        public void HexXmlImageAndDecompressedInspectorsShowTheCapturedBodies()
        {
            const string Xml = "<?xml version=\"1.0\"?><root><item>zipped</item></root>";
            // Kept so the restoring steps can put it back.
            int lHexSize = Ui.Run(() => Core.Options.HexSize);
            Form lHost = null;
            Run(() =>
            {
                ProfileSession lSession = new ProfileSession();
                ConnectionView lGzip = Answered(lSession, "Content-Type: text/xml\r\nContent-Encoding: gzip\r\n", Compress(Xml, true));
                ConnectionView lDeflate = Answered(lSession, "Content-Encoding: deflate\r\n", Compress("deflated text", false));
                ConnectionView lImage = Answered(lSession, "Content-Type: image/png\r\n", Png(4, 3));
                FreHexInspector lHex = new FreHexInspector();
                FreXmlInspector lXml = new FreXmlInspector();
                FreDecompressedInspector lDecompressed = new FreDecompressedInspector();
                FreImageInspector lPicture = new FreImageInspector();
                lHost = Host(lPicture);
                // 16 bytes per hex row.
                Core.Options.HexSize = 16;
                lHex.LoadConnectionView(lGzip);
                // The received pane holds one row: offset 0000, the first 16 request bytes in hex,
                // then the same bytes as text with the space shown as a dot.
                Assert.Equal(new[] { "0000 50 4F 53 54 20 2F 73 76 63 20 48 54 54 50 2F 31 |POST./svc.HTTP/1" }, Lines(Ui.Field<TextBox>(lHex, "txtReceived").Text));
                // The sent pane starts with the answer's first bytes.
                Assert.StartsWith("0000 48 54 54 50 ", Ui.Field<TextBox>(lHex, "txtSent").Text);
                // The gzip body inflates back to exactly the XML.
                lDecompressed.LoadConnectionView(lGzip);
                Assert.Equal(Xml, Ui.Field<TextBox>(lDecompressed, "txtSent").Text);
                // A deflate body is inflated even without a content type.
                lDecompressed.LoadConnectionView(lDeflate);
                Assert.Equal("deflated text", Ui.Field<TextBox>(lDecompressed, "txtSent").Text);
                lXml.LoadConnectionView(lGzip);
                // Past its first line, each pane shows the XML's elements one per line; Lines
                // trims their indentation.
                Assert.Equal(new[] { "<q>1</q>" }, Lines(Ui.Field<RichTextBox>(lXml, "txtReceived").Text).Skip(1));
                Assert.Equal(new[] { "<root>", "<item>zipped</item>", "</root>" }, Lines(Ui.Field<RichTextBox>(lXml, "txtSent").Text).Skip(1));
                // A picture answer has no XML to show.
                lXml.LoadConnectionView(lImage);
                Assert.Equal("No Xml available", Ui.Field<RichTextBox>(lXml, "txtSent").Text);
                // Malformed XML is told in its own pane.
                lXml.LoadConnectionView(Capture(lSession, false, Http("POST /svc HTTP/1.1\r\nContent-Length: {0}\r\n\r\n{1}", "<?xml version=\"1.0\"?><q>"), Join("HTTP/1.1 200 OK\r\n\r\n", B(Xml))));
                Assert.Equal("Xml is not valid", Ui.Field<RichTextBox>(lXml, "txtReceived").Text);
                Assert.Equal(new[] { "<root>", "<item>zipped</item>", "</root>" }, Lines(Ui.Field<RichTextBox>(lXml, "txtSent").Text).Skip(1));
                // The image keeps the PNG's 4 by 3 size, and the label stays hidden.
                lPicture.LoadConnectionView(lImage);
                Assert.Equal(new Size(4, 3), Ui.Field<PictureBox>(lPicture, "pictureBox").Image.Size);
                Assert.False(Ui.Field<Label>(lPicture, "lblImage").Visible);
                // A non-image answer clears the picture and shows the label.
                lPicture.LoadConnectionView(lGzip);
                Assert.Null(Ui.Field<PictureBox>(lPicture, "pictureBox").Image);
                Assert.True(Ui.Field<Label>(lPicture, "lblImage").Visible);
                // Without all the bytes kept there is nothing to show.
                lGzip.KeepData = KeepData.Header;
                lHex.LoadConnectionView(lGzip);
                lXml.LoadConnectionView(lGzip);
                lDecompressed.LoadConnectionView(lGzip);
                Assert.Equal(new[] { "Data not available, check your options" }, new[] { Ui.Field<TextBox>(lHex, "txtSent").Text,
                    Ui.Field<RichTextBox>(lXml, "txtSent").Text, Ui.Field<TextBox>(lDecompressed, "txtSent").Text }.Distinct());
                // The picture is loaded first, so the header-only load must also clear an image
                // already shown.
                lPicture.LoadConnectionView(lImage);
                lPicture.LoadConnectionView(lGzip);
                Assert.Null(Ui.Field<PictureBox>(lPicture, "pictureBox").Image);
                Assert.True(Ui.Field<Label>(lPicture, "lblImage").Visible);
            }, () =>
            {
                // Restores the hex row width and disposes the host.
                Core.Options.HexSize = lHexSize;
                lHost?.Dispose();
            });
        }

        /// <summary>
        /// The captured request is resent to Core.Options' destination, here a local server. The
        /// dialog shows the request and the answer.
        /// </summary>
        [Fact]
        public void ResentRequestGoesToTheDestinationAndItsAnswerIsShown()
        {
            FrmMain lMain = Ui.Main;
            // The destination is kept for the finally block.
            string lHost = Core.Options.DestinationIP;
            int lPort = Core.Options.DestinationPort;
            ConnectionView lCaptured = null;
            // The server is disposed only after the finally block has restored the options.
            using (LocalServer lServer = new LocalServer())
            {
                try
                {
                    Ui.Run(() =>
                    {
                        // Points the destination at the local server so that the resend reaches
                        // it.
                        Core.Options.DestinationIP = "127.0.0.1";
                        Core.Options.DestinationPort = lServer.Port;
                        lCaptured = Capture(Core.MonitoringSession, false, B("GET /again HTTP/1.1\r\nHost: a\r\n\r\n"), B("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"));
                        // SelectRequest must find the captured request, which makes it the one the
                        // resend menu acts on.
                        Assert.True(lMain.FreInspectors.SelectRequest(lCaptured.Requests[0].RequestID));
                    });
                    IAsyncResult lOpening;
                    // The resend menu opens FrmRawData as a modal dialog.
                    FrmRawData lDialog = OpenDialog<FrmRawData>(() => Ui.Call(lMain.FreInspectors, "mnuResendRequest_Click", null, EventArgs.Empty), out lOpening);
                    // Both texts are read through Invoke on the dialog's thread before the dialog
                    // closes.
                    string[] lTexts = (string[])lDialog.Invoke(new Func<string[]>(() => new[] { Ui.Field<TextBox>(lDialog, "txtRequest").Text, Ui.Field<TextBox>(lDialog, "txtResult").Text }));
                    Close(lDialog, "butClose", lOpening);
                    // The server received the captured request's bytes, exactly once.
                    Assert.Equal(new[] { "GET /again HTTP/1.1\r\nHost: a\r\n\r\n" }, lServer.Requests);
                    Assert.Equal(new[] { "GET /again HTTP/1.1", "Host: a" }, Lines(lTexts[0]));
                    // The dialog shows the server's whole answer, headers and body.
                    Assert.Equal(new[] { "HTTP/1.1 200 OK", "Content-Type: text/plain", "Content-Length: 12", "hello /again" }, Lines(lTexts[1]));
                }
                finally
                {
                    Ui.Run(() =>
                    {
                        Core.Options.DestinationIP = lHost;
                        Core.Options.DestinationPort = lPort;
                        if (lCaptured != null)
                            Core.MonitoringSession.RemoveConnectionView(lCaptured);
                        Ui.Call(lMain, "mnuViewAllConnections_Click", null, EventArgs.Empty);
                    });
                }
            }
        }

        /// <summary>
        /// Opens the registration dialog through Core.RegisterVersion(false), fills the name and
        /// serial, clicks OK and ends the opening call.
        /// </summary>
        static void Register(string aName, string aSerial)
        {
            IAsyncResult lOpening;
            FrmRegistration lDialog = OpenDialog<FrmRegistration>(() => Core.RegisterVersion(false), out lOpening);
            SetTexts(lDialog, "txtName", aName, "txtSerial", aSerial);
            Close(lDialog, "butOK", lOpening);
        }

        /// <summary>
        /// A made-up serial is stored but neither registers nor starts a trial, while "Trial" does.
        /// The remaining trial days count from the executable's last write time. The finally block
        /// restores the registration and the options file.
        /// </summary>
        [Fact]
        public void RegistrationRefusesAMadeUpKeyAndCountsTheTrialFromTheExeTime()
        {
            Ui.Run(() => { });
            string lName = Core.Options.RegistrationName, lSerial = Core.Options.RegistrationSerial;
            // Whether the options file existed, so the restore can save it again or delete it.
            bool lSaved = File.Exists(Core.OptionFileName);
            try
            {
                // The name is padded with spaces to check the trimming.
                Register(" Jane Doe ", "ABCD-EFGH-1234-5678");
                // The name is stored trimmed and the serial as typed, yet the session is neither
                // registered nor a trial.
                Assert.Equal(new[] { "Jane Doe", "ABCD-EFGH-1234-5678" }, new[] { Core.Options.RegistrationName, Core.Options.RegistrationSerial });
                Assert.Equal(new[] { false, false }, new[] { Core.IsRegistered, Core.IsTrial });
                // Registering writes the serial to the options file.
                Assert.Contains("ABCD-EFGH-1234-5678", File.ReadAllText(Core.OptionFileName));
                Register("Jane Doe", "Trial");
                Assert.Equal(new[] { false, true }, new[] { Core.IsRegistered, Core.IsTrial });
                // A 30-day trial from the executable's last write: written 12 days ago gives 18
                // days left, and 31 days ago gives -1, which counts as expired.
                int lDays = 30 - (DateTime.Now - File.GetLastWriteTime(Application.ExecutablePath)).Days;
                Assert.Equal(lDays, Core.TrialRemaningDays);
                Assert.Equal(lDays <= 0, Core.IsTrialExpired);
            }
            finally
            {
                Ui.Run(() =>
                {
                    Core.Options.RegistrationName = lName;
                    Core.Options.RegistrationSerial = lSerial;
                    // Recomputes the registration flags from the restored name and serial.
                    Core.CheckRegistration();
                    if (lSaved)
                        Core.SaveOptions();
                    else
                        File.Delete(Core.OptionFileName);
                });
            }
        }
    }
}
