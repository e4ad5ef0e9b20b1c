/*
 * Drives the running main form through whole scenarios. Either a loopback TcpClient sends traffic
 * through the program's relay to a local server, or fabricated connection events are passed with
 * handler names such as mnuStart_Click to Ui.Call. The results are then read back from the
 * inspectors' grids, text boxes and status labels. The helpers at the top build the requests,
 * events and relay runs that the tests share. Each test that changes options, the refresh mode or
 * the session puts them back and clears the session in a finally block, because all the tests work
 * on the same form. The last two tests call ProfileSession directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Frames;
using Daldevel.TcpSpy.Frames.Inspectors;
using Daldevel.TcpSpy.Manager;
using Xunit;

namespace Daldevel.TcpSpy.Tests
{
    /// <summary>Jobs 3 to 6: relay, capture and inspection in FrmMain's monitoring session; ProfileSession's rules.</summary>
    public class CaptureTests
    {
        // ---- helpers ----

        /// <summary>Sends each request on one connection and returns the answers.</summary>
        private static string[] Send(int aPort, params string[] aRequests)
        {
            // The ten-second receive timeout ends a missing answer's read with an error instead of
            // blocking the test.
            using (TcpClient lClient = new TcpClient("127.0.0.1", aPort) { ReceiveTimeout = 10000 })
            {
                NetworkStream lStream = lClient.GetStream();
                // ToArray runs the lazy Select at once, so every request is written and answered
                // while the client is still open; each request waits for its answer before the
                // next one is written.
                return aRequests.Select(r =>
                {
                    byte[] lBytes = Encoding.ASCII.GetBytes(r);
                    lStream.Write(lBytes, 0, lBytes.Length);
                    return LocalServer.ReadRequest(lStream);
                }).ToArray();
            }
        }

        /// <summary>
        /// One request through the relay to aServer, which answers in aPieces small writes and then
        /// closes; returns what the client read until the end.
        /// </summary>
        private static string Exchange(int aPort, TcpListener aServer, int aPieces)
        {
            using (TcpClient lClient = new TcpClient("127.0.0.1", aPort) { ReceiveTimeout = 10000 })
            using (StreamReader lReader = new StreamReader(lClient.GetStream()))
            {
                byte[] lRequest = Encoding.ASCII.GetBytes(Get("/p"));
                lClient.GetStream().Write(lRequest, 0, lRequest.Length);
                // The request is written before the relay's connection is accepted; Pending is
                // polled so that AcceptTcpClient is reached only once that connection is waiting.
                Ui.WaitFor(aServer.Pending, "the relay's connection");
                using (TcpClient lServed = aServer.AcceptTcpClient())
                {
                    // NoDelay turns off Nagle's algorithm, so each small piece below goes out in
                    // its own segment instead of being merged with the next.
                    lServed.NoDelay = true;
                    lServed.ReceiveTimeout = 10000;
                    // The request is read before answering; its content is not checked here.
                    LocalServer.ReadRequest(lServed.GetStream());
                    foreach (string lPiece in Pieces(aPieces))
                    {
                        // The byte count is the string's length, which matches because every piece
                        // is ASCII.
                        lServed.GetStream().Write(Encoding.ASCII.GetBytes(lPiece), 0, lPiece.Length);
                        // The 1 ms pause between writes spreads the pieces further, so they tend
                        // to reach the relay as separate reads.
                        Thread.Sleep(1);
                    }
                }
                // ReadToEnd returns only when the relay in turn closes the client's connection,
                // after lServed was disposed above.
                return lReader.ReadToEnd();
            }
        }

        private static string[] Pieces(int aCount)
        {
            // Pieces(3) gives the status line with its blank line, then "0,", "1,", "2,"; joined
            // together they make the whole answer a client should read.
            return new[] { "HTTP/1.0 200 OK\r\n\r\n" }.Concat(Enumerable.Range(0, aCount).Select(i => i + ",")).ToArray();
        }

        private static string Get(string aPath)
        {
            // The paths /a and /b give requests of equal length, 28 bytes each, and the byte-count
            // checks rely on this.
            return "GET " + aPath + " HTTP/1.1\r\nHost: x\r\n\r\n";
        }

        /// <summary>Runs aTest with the relay started as FrmMain's Start does, towards aServer.</summary>
        private static void WithRelay(int aDestinationPort, Action<int> aTest)
        {
            Option lOptions = Ui.Run(() => Core.Options);
            // The options are saved first so that the finally block can restore the ports and
            // address.
            int lSourcePort = lOptions.SourcePort, lDestinationPort = lOptions.DestinationPort;
            string lDestination = lOptions.DestinationIP;
            int lPort = Ui.FreePort();
            Ui.Run(() =>
            {
                // The session is cleared before starting, so the test sees only its own
                // connections.
                Ui.Call(Ui.Main, "mnuClear_Click", null, EventArgs.Empty);
                lOptions.SourcePort = lPort;
                lOptions.DestinationIP = "127.0.0.1";
                lOptions.DestinationPort = aDestinationPort;
                Ui.Call(Ui.Main, "mnuStart_Click", null, EventArgs.Empty);
            });
            try
            {
                aTest(lPort);
            }
            finally
            {
                Ui.Run(() =>
                {
                    // A test that paused the relay is resumed before Stop, so the form is not left
                    // paused for the next test.
                    if (Core.Paused)
                        Ui.Call(Ui.Main, "mnuPause_Click", null, EventArgs.Empty);
                    Ui.Call(Ui.Main, "mnuStop_Click", null, EventArgs.Empty);
                    lOptions.SourcePort = lSourcePort;
                    lOptions.DestinationIP = lDestination;
                    lOptions.DestinationPort = lDestinationPort;
                    // Clearing again removes this test's connections from the shared session.
                    Ui.Call(Ui.Main, "mnuClear_Click", null, EventArgs.Empty);
                });
            }
        }

        private static void WaitForClosed(int aCount)
        {
            // Counts only connections whose status is Closed and requires exactly aCount, so more
            // closed connections than expected keep the condition false.
            Ui.WaitFor(() => Ui.Run(() => Core.MonitoringSession.Connections.Count(c => c.Status == ConnectionStatus.Closed) == aCount), aCount + " closed connections");
        }

        private static T Inspectors<T>(string aName)
        {
            return Ui.Field<T>(Ui.Main.FreInspectors, aName);
        }

        private static string Text(object aFrame, string aName)
        {
            return Ui.Field<TextBox>(aFrame, aName).Text;
        }

        /// <summary>
        /// The two byte counts are the connection's running totals after this chunk, not the
        /// chunk's size; ProfileSession works out each request's share from them, as the keep-alive
        /// test shows.
        /// </summary>
        private static ReceivedDataEventArgs In(Guid aId, long aIn, long aOut, string aData)
        {
            return new ReceivedDataEventArgs("10.0.0.1", aId, aIn, aOut, Encoding.ASCII.GetBytes(aData));
        }

        private static SentDataEventArgs Out(Guid aId, long aIn, long aOut, string aData)
        {
            return new SentDataEventArgs("10.0.0.1", aId, aIn, aOut, Encoding.ASCII.GetBytes(aData));
        }

        /// <summary>
        /// Used for both open and close events, with both byte counts at 0; on a close, aDuration
        /// is the duration that the connection takes.
        /// </summary>
        private static ConnectionStatusEventArgs Status(Guid aId, long aDuration = 0)
        {
            return new ConnectionStatusEventArgs("10.0.0.1", aId, 0, 0, DateTime.Now, DateTime.Now, aDuration);
        }

        private static string Kept(System.Collections.Generic.List<byte[]> aData)
        {
            // An empty list gives an empty string, which is how a mode that keeps nothing shows.
            return string.Concat(aData.Select(d => Encoding.ASCII.GetString(d)));
        }

        /// <summary>One request through FrmMain's handlers of ConnectionManager's events (on the UI thread).</summary>
        private static void Feed(string aUrl, bool aClose = true)
        {
            Guid lId = Guid.NewGuid();
            // The response has an empty body, so it is complete right after its headers.
            string lRequest = Get(aUrl), lResponse = "HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n";
            Ui.Call(Ui.Main, "LogConnectionOpenned", null, Status(lId));
            // The totals passed grow as a real relay's would: first only bytes in, then both
            // directions.
            Ui.Call(Ui.Main, "LogConnectionStatusChanged", null, In(lId, lRequest.Length, 0, lRequest));
            Ui.Call(Ui.Main, "LogConnectionStatusChanged", null, Out(lId, lRequest.Length, lResponse.Length, lResponse));
            // Leaving out the close keeps the connection open, as for "/o" in the refresh test.
            if (aClose)
                Ui.Call(Ui.Main, "LogConnectionClosed", null, Status(lId));
        }

        // ---- jobs 3 and 4 through the program ----

        [Fact]
        public void RelayedRequestsShowAsRowsWithTheirHeaderRawAndDetails()
        {
            // The local server answers each path with "body of " followed by the path; the two
            // GETs share the first connection and the POST opens a second.
            using (LocalServer lServer = new LocalServer(p => Encoding.ASCII.GetBytes("body of " + p)))
            {
                WithRelay(lServer.Port, lPort =>
                {
                    string[] lAnswers = Send(lPort, Get("/a"), Get("/b"));
                    Assert.EndsWith("body of /b", lAnswers[1]);
                    Send(lPort, "POST /c HTTP/1.1\r\nContent-Length: 3\r\n\r\nx=1");
                    // Both connections must be closed before the grid is checked, since a
                    // connection's URL is set when it closes (see the last test).
                    WaitForClosed(2);
                    // The server received every request byte for byte, the POST's body included.
                    Assert.Equal(new[] { Get("/a"), Get("/b"), "POST /c HTTP/1.1\r\nContent-Length: 3\r\n\r\nx=1" }, lServer.Requests);

                    Ui.Run(() =>
                    {
                        DataGridView lGrid = Inspectors<DataGridView>("dvConnectionView");
                        TabControl lTabs = Inspectors<TabControl>("tcView");
                        Assert.Equal(new[] { "Header", "Raw", "Details" }, lTabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                        // There is one row per connection, not per request, so /a and /b share a
                        // row.
                        Assert.Equal(2, lGrid.Rows.Count);
                        DataGridViewRow lRow = lGrid.Rows[0];
                        Assert.Equal("/a", lRow.Cells["colWebUrl"].Value);
                        Assert.Equal("text/plain", lRow.Cells["colWebContentType"].Value);
                        // Get("/a") and Get("/b") are 28 bytes each, so the first row received 56.
                        Assert.Equal((long)(2 * Get("/a").Length), lRow.Cells["colBytesReceived"].Value);
                        // Bytes sent covers both answers on that connection, headers included.
                        Assert.Equal((long)(lAnswers[0].Length + lAnswers[1].Length), lRow.Cells["colBytesSent"].Value);
                        Assert.Equal("Connections: 2", Inspectors<ToolStripStatusLabel>("lblCount").Text);
                        // The bytes-in label shows the whole session's total, so it is compared
                        // with the session rather than with one row.
                        Assert.Equal("Bytes in: " + Core.MonitoringSession.SessionReceivedBytes, Inspectors<ToolStripStatusLabel>("lblReceivedTotal").Text);

                        // Making a cell current selects its row, whose data the inspector checks
                        // below then show.
                        lGrid.CurrentCell = lRow.Cells[0];
                        FreHeaderInspector lHeader = Inspectors<FreHeaderInspector>("FreHeaderInspector");
                        Assert.StartsWith("GET /a HTTP/1.1", Text(lHeader, "txtReceived"));
                        Assert.Contains("Content-Type: text/plain", Text(lHeader, "txtSent"));
                        lTabs.SelectedTab = Inspectors<TabPage>("tpRaw");
                        // The connection's Raw view holds both answers one after the other,
                        // headers included.
                        Assert.Equal(lAnswers[0] + lAnswers[1], Text(Inspectors<FreRawInspector>("FreRawInspector"), "txtSent"));

                        lTabs.SelectedTab = Inspectors<TabPage>("tpDetails");
                        FreRequestInspector lDetails = Inspectors<FreRequestInspector>("FreRequestInspector");
                        DataGridView lRequests = Ui.Field<DataGridView>(lDetails, "dvRequestDetails");
                        Assert.Equal(new object[] { "/a", "/b" }, lRequests.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colWebUrl"].Value));
                        lRequests.CurrentCell = lRequests.Rows[1].Cells[0];
                        // The Details tab's own Raw inspector shows only the selected request,
                        // which is the second answer.
                        Assert.Equal(lAnswers[1], Text(Ui.Field<FreRawInspector>(lDetails, "FreRawInspector"), "txtSent"));

                        // The second connection has fewer requests than the selected detail row.
                        lGrid.CurrentCell = lGrid.Rows[1].Cells[0];
                        // The request list is rebuilt for the newly selected connection and holds
                        // only /c.
                        Assert.Equal(new object[] { "/c" }, lRequests.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colWebUrl"].Value));
                        // The Header tab is selected again so that later tests start from it.
                        lTabs.SelectedTab = Inspectors<TabPage>("tpHeader");
                    });
                });
            }
        }

        /// <summary>
        /// Runs the relay once towards a port with nothing listening, then towards lServer while
        /// paused and after resuming, and finally tries a start on the port lServer holds. lServer
        /// is started here and stopped in the outer finally, so both relay runs and the busy-port
        /// check use it.
        /// </summary>
        [Fact]
        public void PauseRelaysEveryByteInOrderButRecordsNothingAndABusyPortGivesItsMessageBox()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint
            // below.
            TcpListener lServer = new TcpListener(IPAddress.Loopback, 0);
            lServer.Start();
            int lServerPort = ((IPEndPoint)lServer.LocalEndpoint).Port;
            int lClosed = 0;
            // Interlocked keeps the count right if the event is raised on a thread other than the
            // test's.
            EventHandler<ConnectionStatusEventArgs> lCountClosed = (s, e) => Interlocked.Increment(ref lClosed);
            // ConnectionClosed is static, so the handler is removed in the outer finally to stop
            // it counting in other tests.
            ConnectionManager.ConnectionClosed += lCountClosed;
            try
            {
                // A refused destination ends the client's connection at once, with one message,
                // and the relay takes the next client.
                WithRelay(Ui.FreePort(), lPort =>
                {
                    // This is the messages' length before the run, so only the text this run adds
                    // is searched below.
                    int lBefore = Ui.Run(() => Text(Ui.Field<FreMessages>(Ui.Main, "FreMessages"), "txtMessages").Length);
                    for (int i = 0; i < 2; i++)
                        using (TcpClient lClient = new TcpClient("127.0.0.1", lPort) { ReceiveTimeout = 5000 })
                        {
                            // ReadByte gives -1 at the end of the stream, meaning the relay closed
                            // the client's connection without sending anything.
                            Assert.Equal(-1, lClient.GetStream().ReadByte());
                        }
                    // A short pause gives the message time to reach the messages frame before it
                    // is read.
                    Thread.Sleep(300);
                    string lMessages = Ui.Run(() => Text(Ui.Field<FreMessages>(Ui.Main, "FreMessages"), "txtMessages").Substring(lBefore));
                    Assert.Contains("Error: Could not connect to [127.0.0.1:", lMessages);
                    // No exception text appears, so the refusal is reported as a plain error line.
                    Assert.DoesNotContain("Exception", lMessages);
                });

                WithRelay(lServerPort, lPort =>
                {
                    // The server's answer comes in many pieces and ends when it closes.
                    lClosed = 0;
                    // Paused before the exchange, so this connection is relayed but not recorded.
                    Ui.Run(() => Ui.Call(Ui.Main, "mnuPause_Click", null, EventArgs.Empty));
                    // The client received all 1000 pieces whole, unchanged and in the order they
                    // were written.
                    Assert.Equal(string.Concat(Pieces(1000)), Exchange(lPort, lServer, 1000));
                    Ui.Run(() =>
                    {
                        // Nothing was recorded while paused.
                        Assert.Empty(Core.MonitoringSession.Connections);
                        Assert.Equal("Paused", Ui.Field<ToolStripStatusLabel>(Ui.Main, "lblPaused").Text);
                        Assert.EndsWith("Server paused", Text(Ui.Field<FreMessages>(Ui.Main, "FreMessages"), "txtMessages").TrimEnd());
                        Ui.Call(Ui.Main, "mnuPause_Click", null, EventArgs.Empty);
                        Assert.EndsWith("Server resumed", Text(Ui.Field<FreMessages>(Ui.Main, "FreMessages"), "txtMessages").TrimEnd());
                    });
                    // The second exchange, made after resuming, is recorded, so exactly one closed
                    // connection appears.
                    Exchange(lPort, lServer, 1);
                    WaitForClosed(1);
                    // The server closed each of the two first: one close each.
                    Thread.Sleep(300);
                    // The paused connection's close still raised the event, even though the
                    // session holds no view of it.
                    Assert.Equal(2, lClosed);
                });

                // The server's port is busy: Start shows the message box and the relay stays stopped.
                Option lOptions = Core.Options;
                int lSourcePort = lOptions.SourcePort;
                lOptions.SourcePort = lServerPort;
                try
                {
                    // BeginInvoke queues the click and returns at once, because the modal message
                    // box would block a direct call until the box closes; the test thread then
                    // looks for the box.
                    Ui.Main.BeginInvoke(new Action(() => Ui.Call(Ui.Main, "mnuStart_Click", null, EventArgs.Empty)));
                    Form lBox = null;
                    // Any modal form other than the main one is taken to be the message box.
                    Ui.WaitFor(() => (lBox = Ui.Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f != Ui.Main))) != null, "the message box");
                    string lMessage = Ui.Run(() =>
                    {
                        lBox.Close();
                        // The box's text is gathered from all its non-public instance fields;
                        // fields that are not strings give null, which string.Concat treats as
                        // empty.
                        return string.Concat(lBox.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(f => f.GetValue(lBox) as string));
                    });
                    Assert.Contains("Unable to start, an other program is using the port " + lServerPort, lMessage);
                    // A failed start leaves the relay stopped.
                    Ui.Run(() => Assert.Equal(ServerState.Stopped, Core.ServerState));
                }
                finally
                {
                    // The source port is put back even when an assertion above fails.
                    lOptions.SourcePort = lSourcePort;
                }
            }
            finally
            {
                ConnectionManager.ConnectionClosed -= lCountClosed;
                lServer.Stop();
            }
        }

        // ---- jobs 5 and 6 through FrmMain's handlers ----

        [Fact]
        public void RefreshModesToolbarAndRowMenuActOnTheMonitoringGrid()
        {
            // Fed events stand in for the relay here, so the refresh modes, the toolbar and the
            // row menu can be checked without network traffic.
            DataGridView lGrid = Inspectors<DataGridView>("dvConnectionView");
            ComboBox lRefresh = Ui.Field<ComboBox>(Ui.Main, "cbRefresh");
            FreInspectors lFrame = Ui.Main.FreInspectors;
            NumericUpDown lMaxCount = Ui.Field<NumericUpDown>(Ui.Main, "nudRefreshMaxCount");
            // The max count is saved so that the finally block can put it back.
            decimal lOldMaxCount = Ui.Run(() => lMaxCount.Value);
            try
            {
                Ui.Run(() =>
                {
                    Ui.Call(Ui.Main, "mnuClear_Click", null, EventArgs.Empty);
                    // Max count keeps the newest connections, and the count follows.
                    lRefresh.Text = "Max count";
                    lMaxCount.Value = 10;
                    // Eleven connections against a maximum of ten: the oldest, /c0, is dropped and
                    // /c1 to /c10 remain.
                    for (int i = 0; i < 11; i++)
                        Feed("/c" + i);
                    Assert.Equal(Enumerable.Range(1, 10).Select(i => "/c" + i), lGrid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colWebUrl"].Value));
                    Assert.Equal("Connections: 10", Inspectors<ToolStripStatusLabel>("lblCount").Text);

                    // The Details of a connection kept with its header only list no request.
                    Core.Options.CurrentKeepData = KeepData.Header;
                    // Feeding /h drops /c1, so row 8 is /c10 with one request and row 9 is /h.
                    Feed("/h");
                    // Set back at once, since a connection keeps the mode it was opened with.
                    Core.Options.CurrentKeepData = KeepData.All;
                    TabControl lTabs = Inspectors<TabControl>("tcView");
                    lTabs.SelectedTab = Inspectors<TabPage>("tpDetails");
                    DataGridView lRequests = Ui.Field<DataGridView>(Inspectors<FreRequestInspector>("FreRequestInspector"), "dvRequestDetails");
                    lGrid.CurrentCell = lGrid.Rows[8].Cells[0];
                    Assert.Equal(1, lRequests.Rows.Count);
                    lGrid.CurrentCell = lGrid.Rows[9].Cells[0];
                    Assert.Equal(0, lRequests.Rows.Count);
                    lTabs.SelectedTab = Inspectors<TabPage>("tpHeader");

                    Ui.Call(Ui.Main, "mnuClear_Click", null, EventArgs.Empty);
                    // With Timer, the grid gets the new row only at a later refresh, hence the
                    // wait after this block.
                    lRefresh.Text = "Timer";
                    Feed("/t");
                });
                Ui.WaitFor(() => Ui.Run(() => lGrid.Rows.Count == 1), "the timer's refresh");
                Ui.Run(() =>
                {
                    lRefresh.Text = "Manual";
                    // In Manual mode a fed connection adds no row, although the count label
                    // already includes it.
                    Feed("/m");
                    Assert.Equal(1, lGrid.Rows.Count);
                    Assert.Equal("Connections: 2", Inspectors<ToolStripStatusLabel>("lblCount").Text);
                    // Refresh brings the grid up to date, adding /m.
                    Ui.Call(Ui.Main, "mnuRefresh_Click", null, EventArgs.Empty);
                    Assert.Equal(2, lGrid.Rows.Count);
                    // /p is fed in Manual mode and shows by the time /o has been fed in Auto mode.
                    Feed("/p");
                    lRefresh.Text = "Auto";
                    Feed("/o", false);
                    // The last row is /o, still open, whose URL stays empty until it closes.
                    Assert.Equal(new[] { "/t", "/m", "/p", "" }, lGrid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colWebUrl"].Value));
                    Assert.Equal("Connections: 4", Inspectors<ToolStripStatusLabel>("lblCount").Text);

                    // Closing all open connections fills in /o's URL.
                    Ui.Call(Ui.Main, "mnuCloseAllOpenedConnection_Click", null, EventArgs.Empty);
                    Assert.Equal("/o", lGrid.Rows[3].Cells["colWebUrl"].Value);
                    Assert.Empty(Core.MonitoringSession.ActiveConnections);

                    lGrid.CurrentCell = lGrid.Rows[1].Cells[0];
                    // Flags the current row, /m.
                    Ui.Call(lFrame, "mnuFlag_Click", null, EventArgs.Empty);
                    var lFlag = (Controls.DataGridViewBoolAsImageColumn)lGrid.Columns["colFlagged"];
                    Assert.Same(lFlag.ImageTrue, lGrid.Rows[1].Cells["colFlagged"].FormattedValue);
                    // An unflagged row formats to null, so it shows no image.
                    Assert.Null(lGrid.Rows[0].Cells["colFlagged"].FormattedValue);
                    // Sorting by URL in descending order gives /t, /p, /o, /m.
                    lGrid.Sort(lGrid.Columns["colWebUrl"], System.ComponentModel.ListSortDirection.Descending);
                    Assert.Equal(new object[] { "/t", "/p", "/o", "/m" }, lGrid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colWebUrl"].Value));

                    // A marker row is added after the four connections, as row 4.
                    Ui.Call(Ui.Main, "mnuInsertMarker_Click", null, EventArgs.Empty);
                    Assert.IsType<MarkerConnectionView>(lGrid.Rows[4].DataBoundItem);
                    lGrid.CurrentCell = lGrid.Rows[0].Cells[0];
                    // Removes the current row, /t; the marker stays, showing an empty URL.
                    Ui.Call(lFrame, "mnuRemoveConnectionView_Click", null, EventArgs.Empty);
                    Assert.Equal(new object[] { "/p", "/o", "/m", "" }, lGrid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["colWebUrl"].Value));
                    // The label still reads 4 after one connection was removed and a marker was
                    // added.
                    Assert.Equal("Connections: 4", Inspectors<ToolStripStatusLabel>("lblCount").Text);

                    Ui.Call(Ui.Main, "mnuClear_Click", null, EventArgs.Empty);
                    Assert.Equal(0, lGrid.Rows.Count);
                    // Clearing empties the grid and resets the byte totals.
                    Assert.Equal("Bytes out: 0", Inspectors<ToolStripStatusLabel>("lblSentTotal").Text);
                });
            }
            finally
            {
                Ui.Run(() =>
                {
                    // Auto mode, the max count and an empty session are restored whatever the
                    // test's outcome.
                    lRefresh.Text = "Auto";
                    lMaxCount.Value = lOldMaxCount;
                    Ui.Call(Ui.Main, "mnuClear_Click", null, EventArgs.Empty);
                });
            }
        }

        // ---- the rules of ProfileSession ----

        [Fact]
        public void KeepAliveRequestsAreSplitAndTheirBytesKeptAsKeepDataSays()
        {
            // Sends a POST with 100 Continue and an answer split into pieces, followed by a GET on
            // the same connection.
            Option lOptions = Ui.Run(() => Core.Options);
            KeepData lKeepData = lOptions.CurrentKeepData;
            string lPost = "POST /a HTTP/1.1\r\nContent-Length: 3\r\n\r\n", lContinue = "HTTP/1.1 100 Continue\r\n\r\n";
            string lAnswer = "HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nContent-Length: 2\r\n\r\n", lGet = Get("/b");
            try
            {
                // Each mode gets a new session, since a connection takes the mode that is current
                // when it opens.
                foreach (KeepData lKeep in new[] { KeepData.All, KeepData.Header, KeepData.None })
                {
                    lOptions.CurrentKeepData = lKeep;
                    ProfileSession lSession = new ProfileSession("rules");
                    Guid lId = Guid.NewGuid();
                    ConnectionView lConnection = lSession.ConnectionOpenned(Status(lId));
                    // lIn and lOut are running totals. lIn is 40 after the POST's headers and
                    // first body byte, then 42 after "=1". lOut is 25 after the 100 Continue, then
                    // 88 after the answer plus "o" and 89 after "k".
                    int lIn = lPost.Length + 1, lOut = lContinue.Length;
                    lSession.ConnectionStatusChanged(In(lId, lIn, 0, lPost + "x"));
                    lSession.ConnectionStatusChanged(Out(lId, lIn, lOut, lContinue));
                    lSession.ConnectionStatusChanged(In(lId, lIn += 2, lOut, "=1"));
                    lSession.ConnectionStatusChanged(Out(lId, lIn, lOut += lAnswer.Length + 1, lAnswer + "o"));
                    lSession.ConnectionStatusChanged(Out(lId, lIn, ++lOut, "k"));
                    // The GET's total is passed without updating lIn, so lIn stays at the first
                    // request's share, 42, and the GET's 28 bytes are the difference.
                    lSession.ConnectionStatusChanged(In(lId, lIn + lGet.Length, lOut, lGet));

                    Assert.Equal(lKeep, lConnection.KeepData);
                    Assert.Equal(2, lSession.Requests.Count);
                    RequestConnectionView lFirst = lConnection.Requests[0], lSecond = lConnection.Requests[1];
                    // The second request's bytes are how much the totals grew after the first
                    // request: 28 in and nothing out.
                    Assert.Equal(new long[] { lIn, lOut, lGet.Length, 0 }, new[] { lFirst.BytesReceived, lFirst.BytesSent, lSecond.BytesReceived, lSecond.BytesSent });
                    // The connection keeps the overall totals: 70 in and 89 out.
                    Assert.Equal(new long[] { lIn + lGet.Length, lOut }, new[] { lConnection.BytesReceived, lConnection.BytesSent });
                    // The first request is closed once the next one starts on the same connection.
                    Assert.Equal(ConnectionStatus.Closed, lFirst.Status);

                    lSession.ConnectionClosed(Status(lId));
                    // Header gives the same content type as All, so the headers alone are enough
                    // to set it.
                    Assert.Equal(lKeep == KeepData.None ? "" : "text/xml", lFirst.WebContentType);
                    string[] lKept = { Kept(lFirst.ReceivedData), Kept(lFirst.SentData), Kept(lSecond.ReceivedData) };
                    // All keeps the bodies "x=1" and "ok". Header keeps the headers of both
                    // answers, 100 Continue included, but no body. None keeps nothing.
                    if (lKeep == KeepData.All)
                        Assert.Equal(new[] { lPost + "x=1", lContinue + lAnswer + "ok", lGet }, lKept);
                    else if (lKeep == KeepData.Header)
                        Assert.Equal(new[] { lPost, lContinue + lAnswer, lGet }, lKept);
                    else
                        Assert.Equal(new[] { "", "", "" }, lKept);
                }
            }
            finally
            {
                lOptions.CurrentKeepData = lKeepData;
            }
        }

        [Fact]
        public void AConnectionClosesOnceAndAnUnknownOneIsIgnored()
        {
            ProfileSession lSession = Ui.Run(() => new ProfileSession("rules"));
            Guid lA = Guid.NewGuid(), lB = Guid.NewGuid();
            // Closing an id the session has never seen gives null.
            Assert.Null(lSession.ConnectionClosed(Status(lA)));
            ConnectionView lConnectionA = lSession.ConnectionOpenned(Status(lA)), lConnectionB = lSession.ConnectionOpenned(Status(lB));
            lSession.ConnectionStatusChanged(In(lA, 20, 0, Get("/a")));
            lSession.ConnectionStatusChanged(Out(lA, 20, 30, "HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"));
            lSession.ConnectionStatusChanged(In(lB, 20, 0, Get("/b")));
            // Both connections are active, in the order they opened.
            Assert.Equal(new[] { lConnectionA, lConnectionB }, lSession.ActiveConnections);

            // The first close returns the view and sets its status, the duration the close carries
            // and its request's URL.
            Assert.Same(lConnectionA, lSession.ConnectionClosed(Status(lA, 42)));
            Assert.Equal(new object[] { ConnectionStatus.Closed, 42L, "/a" }, new object[] { lConnectionA.Status, lConnectionA.ConnectionDuration, lConnectionA.WebUrl });
            // Data arriving after the close adds no request.
            lSession.ConnectionStatusChanged(In(lA, 40, 30, Get("/late")));
            // A second close returns the same view but leaves the first duration, 42, in place.
            Assert.Same(lConnectionA, lSession.ConnectionClosed(Status(lA, 7)));
            Assert.Equal(42L, lConnectionA.ConnectionDuration);
            // There is still only one request, because /late was ignored.
            Assert.Single(lConnectionA.Requests);
        }
    }
}
