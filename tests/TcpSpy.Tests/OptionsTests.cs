/*
 * Drives the running TCP Spy main window from the test thread to check the options dialog, the
 * saving and loading of options, the Both log type and the handling of UI exceptions. Each test
 * reads and changes shared state: Core.Options, the main form's private controls reached through
 * Ui.Field, and the option file. Each test puts that state back in a finally block. Work on
 * controls is sent to the UI thread through Ui.Run, Invoke or BeginInvoke, while the test thread
 * polls with Ui.WaitFor and WaitForForm. Modal windows are opened with BeginInvoke so the test
 * thread stays free to find and close them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Forms;
using Daldevel.TcpSpy.Frames;
using Daldevel.TcpSpy.Manager;
using Daldevel.ToolBox.Gui;
using Xunit;

namespace Daldevel.TcpSpy.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Opens the options dialog and tries two bad log paths, then a valid one with other
        /// settings changed, and checks that the values reach Core.Options and take effect.
        /// </summary>
        [Fact]
        public void OptionsDialogRefusesAMissingLogFolderThenStoresTheInput()
        {
            // This instance is the one the dialog writes to, so the asserts below read it
            // directly, and finally restores the values copied from it.
            Option lOptions = Ui.Run(() => Core.Options);
            string lFile = lOptions.OutputFileName, lEncoding = lOptions.CurrentEncodingString;
            bool lWrap = lOptions.WordWrap, lMemory = lOptions.ShowMemUsage, lFlatten = lOptions.FlattenWebMethodName;
            string lLog = Path.Combine(Path.GetTempPath(), "tcpspy-options.log");
            // BeginInvoke, not Invoke: the menu handler shows the dialog modally and returns only
            // once it closes, so lMenu.IsCompleted later signals that the dialog is gone.
            IAsyncResult lMenu = Ui.Main.BeginInvoke(new Action(() => Ui.Call(Ui.Main, "mnuOptions_Click", null, EventArgs.Empty)));
            FrmOption lDialog = WaitForForm<FrmOption>();
            try
            {
                // A path in a folder that does not exist and an empty path are both expected to be
                // refused with a message box, leaving the dialog open.
                foreach (string lWrong in new[] { "/no/such/folder/x.log", "" })
                {
                    Click(lDialog, lWrong);
                    // The message is found by its caption, and excluding FrmBase subclasses leaves
                    // only a plain message window.
                    Form lMessage = WaitForForm<Form>(f => f.Text == "TCP Spy .Net" && !(f is FrmBase));
                    lMessage.Invoke(new Action(lMessage.Close));
                    // The click has returned once the dialog answers again.
                    Assert.True((bool)lDialog.Invoke(new Func<bool>(() => lDialog.Visible)), "the dialog stays open");
                }
                // Neither refusal wrote to the options.
                Assert.Equal(lFile, lOptions.OutputFileName);

                // Controls are changed on the UI thread, and word wrap is flipped from its current
                // value so the later check proves a change whichever way it started.
                lDialog.Invoke(new Action(() =>
                {
                    ComboBox lEncodings = Ui.Field<ComboBox>(lDialog, "cbEncoding");
                    lEncodings.SelectedIndex = lEncodings.Items.IndexOf("ASCII");
                    Ui.Field<CheckBox>(lDialog, "chkWordWrap").Checked = !lWrap;
                    Ui.Field<CheckBox>(lDialog, "chkShowMemUsage").Checked = false;
                    Ui.Field<CheckBox>(lDialog, "chkFlattenWebMethod").Checked = false;
                }));
                // The temp folder exists, so this path is accepted and OK closes the dialog.
                Click(lDialog, lLog);
                Ui.WaitFor(() => lMenu.IsCompleted, "the dialog to close");
                Ui.Run(() =>
                {
                    Assert.Equal(lLog, lOptions.OutputFileName);
                    Assert.Same(Encoding.ASCII, lOptions.CurrentEncoding);
                    Assert.Equal(!lWrap, lOptions.WordWrap);
                    // With memory usage turned off, the status label is left empty.
                    Assert.Equal("", Ui.Field<ToolStripStatusLabel>(Ui.Main, "lblMemUsage").Text);
                    // Not shortened, a web method keeps its long name.
                    ProfileSession lSession = new ProfileSession("soap");
                    Guid lId = Guid.NewGuid();
                    lSession.ConnectionOpenned(new ConnectionStatusEventArgs("10.0.0.1", lId, 0, 0, DateTime.Now, DateTime.Now, 0));
                    lSession.ConnectionStatusChanged(new ReceivedDataEventArgs("10.0.0.1", lId, 9, 0,
                        Encoding.ASCII.GetBytes("POST /s HTTP/1.1\r\nSOAPAction: \"http://www.tempuri.org/GetData\"\r\n\r\n")));
                    // The expected name is the SOAPAction value, taken in full without its quotes.
                    Assert.Equal("http://www.tempuri.org/GetData", lSession.ConnectionClosed(new ConnectionStatusEventArgs("10.0.0.1", lId, 0, 0, DateTime.Now, DateTime.Now, 0)).WebMethodName);
                });
            }
            finally
            {
                Ui.Run(() =>
                {
                    lOptions.OutputFileName = lFile;
                    lOptions.CurrentEncodingString = lEncoding;
                    lOptions.FlattenWebMethodName = lFlatten;
                    lOptions.WordWrap = lWrap;
                    lOptions.ShowMemUsage = lMemory;
                    // Calling the tick handler directly refreshes the memory label now, with
                    // ShowMemUsage already restored, instead of waiting for the timer.
                    Ui.Call(Ui.Main, "timerMemUsage_Tick", null, EventArgs.Empty);
                });
            }
        }

        /// <summary>
        /// Changes grid columns, the splitter, the explorer bar and several options, writes them
        /// through Core.SaveOptions, reloads them with Core.LoadOptions, and checks the new Option
        /// object and the rebuilt grid.
        /// </summary>
        [Fact]
        public void OptionsColumnsWindowAndExplorerBarComeBackThroughCoreSaveAndLoad()
        {
            Option lOld = Ui.Run(() => Core.Options);
            // The option file is kept as bytes, or as null when absent, so finally can restore it
            // exactly or delete the file this test created.
            byte[] lFile = File.Exists(Core.OptionFileName) ? File.ReadAllBytes(Core.OptionFileName) : null;
            DataGridView lGrid = Ui.Field<DataGridView>(Ui.Main.FreInspectors, "dvConnectionView");
            SplitContainer lMain = Ui.Field<SplitContainer>(Ui.Main, "scMain");
            int lWidth = Ui.Run(() => lMain.SplitterDistance);
            string lEncoding = lOld.CurrentEncodingString;
            bool lFlatten = lOld.FlattenWebMethodName;
            LogType lLogType = lOld.CurrentLogType;
            DataGridColumnInfos lLayout = new DataGridColumnInfos();
            // A copy of the current grid layout, put back in finally.
            Ui.Run(() => lLayout.SaveFromGrid(lGrid));
            try
            {
                Ui.Run(() =>
                {
                    lGrid.Columns["colSource"].Width = 173;
                    lGrid.Columns["colWebMethod"].Visible = false;
                    lMain.SplitterDistance = 201;
                    // The explorer bar menu toggles the left panel; here it collapses it.
                    Ui.Call(Ui.Main, "mnuExplorerBar_Click", null, EventArgs.Empty);
                    Assert.True(lMain.Panel1Collapsed);
                    lOld.CurrentEncodingString = "Unicode";
                    lOld.FlattenWebMethodName = false;
                    lOld.CurrentLogType = LogType.File;
                    // The form copies its window and explorer state into the options here, and the
                    // asserts on width, location, explorer visibility and splitter distance after
                    // loading depend on it.
                    Ui.Call(Ui.Main, "SaveOptions");
                    // This grid can't be reordered by hand and Mono ignores a DisplayIndex set in
                    // code: the order is changed in the saved layout.
                    lOld.ConnectionViewDataGridInfos.Columns.Single(c => c.Name == "colStatus").DisplayIndex = 0;
                    lOld.ConnectionViewDataGridInfos.Columns.Single(c => c.Name == "colSource").DisplayIndex = 1;
                    Core.SaveOptions();
                    // Switched off so the assert after loading shows that LoadOptions turned it on
                    // again from LogType.File.
                    ConnectionLogManager.Enabled = false;

                    // LoadOptions replaces Core.Options with a new object read from the file,
                    // which the NotSame assert checks.
                    Core.LoadOptions();
                    Option lNew = Core.Options;
                    Assert.NotSame(lOld, lNew);
                    Assert.Same(Encoding.Unicode, lNew.CurrentEncoding);
                    Assert.False(lNew.FlattenWebMethodName);
                    Assert.Equal(LogType.File, lNew.CurrentLogType);
                    Assert.True(ConnectionLogManager.Enabled, "the log type loaded turns the file log on");
                    Assert.False(lNew.ExplorerBarIsVisible);
                    Assert.Equal(201, lNew.ExplorerWidth);
                    Assert.Equal(Ui.Main.Width, lNew.FrmMainInfo.Width);
                    Assert.Equal(Ui.Main.Location.Y, lNew.FrmMainInfo.LocationY);

                    // As at start, the grid is built again from the loaded column layout.
                    Ui.Main.FreInspectors.LoadOptions();
                    Assert.Equal(173, lGrid.Columns["colSource"].Width);
                    Assert.Equal(new[] { "colStatus", "colSource" }, lGrid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).Take(2).Select(c => c.Name));
                    Assert.False(lGrid.Columns["colWebMethod"].Visible);
                    // The count is unchanged, so applying the loaded layout neither drops nor adds
                    // columns.
                    Assert.Equal(lOld.ConnectionViewDataGridInfos.Columns.Count, lGrid.Columns.Count);
                });
            }
            finally
            {
                Ui.Run(() =>
                {
                    // Core keeps the options in a private static field, so reflection puts the
                    // original object back; restoring properties alone would leave the loaded copy
                    // in use.
                    typeof(Core).GetField("fOptions", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, lOld);
                    lOld.CurrentEncodingString = lEncoding;
                    lOld.FlattenWebMethodName = lFlatten;
                    lOld.CurrentLogType = lLogType;
                    lOld.ConnectionViewDataGridInfos = lLayout;
                    Ui.Main.FreInspectors.LoadOptions();
                    // The menu toggles, so it is clicked only while the panel is still collapsed.
                    if (lMain.Panel1Collapsed)
                        Ui.Call(Ui.Main, "mnuExplorerBar_Click", null, EventArgs.Empty);
                    lMain.SplitterDistance = lWidth;
                    Ui.Main.SetControlStates();
                });
                // null means no option file existed before the test.
                if (lFile == null)
                    File.Delete(Core.OptionFileName);
                else
                    File.WriteAllBytes(Core.OptionFileName, lFile);
            }
        }

        /// <summary>
        /// Starts the proxy with the Both log type and sends one request through it, checking that
        /// it reaches the grid, the log file and the log view; then File alone leaves the inspector
        /// without data.
        /// </summary>
        [Fact]
        public void WithBothAClosedConnectionGoesToTheGridTheLogFileAndItsViewAndFileAloneHidesTheGrid()
        {
            // A new GUID in the name keeps the log file unique, so the wait below can't be met by
            // an older file.
            string lLog = Path.Combine(Path.GetTempPath(), "tcpspy-" + Guid.NewGuid() + ".log");
            Option lOptions = Ui.Run(() => Core.Options);
            string lOldLog = lOptions.OutputFileName, lOldHost = lOptions.DestinationIP;
            // Ui.FreePort gives the port the proxy listens on, and the proxy forwards to the
            // LocalServer port.
            int lOldPort = lOptions.SourcePort, lOldDestination = lOptions.DestinationPort, lPort = Ui.FreePort();
            FreLogFile lLogView = Ui.Field<FreLogFile>(Ui.Main, "FreLogFile");
            ComboBox lLogType = Ui.Field<ComboBox>(lLogView, "cbLogType");
            using (LocalServer lServer = new LocalServer())
            {
                try
                {
                    Ui.Run(() =>
                    {
                        lOptions.OutputFileName = lLog;
                        lOptions.SourcePort = lPort;
                        lOptions.DestinationIP = "127.0.0.1";
                        lOptions.DestinationPort = lServer.Port;
                        Ui.Call(Ui.Main, "tiLogFile_Click", null, EventArgs.Empty);
                        // The combo index is cast from the LogType value, and choosing it updates
                        // CurrentLogType, as the assert after this block checks.
                        lLogType.SelectedIndex = (int)LogType.Both;
                        Ui.Call(Ui.Main, "mnuStart_Click", null, EventArgs.Empty);
                        Ui.Call(Ui.Main, "tiMessages_Click", null, EventArgs.Empty);
                        TextBox lMessages = Ui.Field<TextBox>(Ui.Field<FreMessages>(Ui.Main, "FreMessages"), "txtMessages");
                        Assert.True(lMessages.Visible);
                        Assert.Contains("Server started", lMessages.Text);
                    });
                    Assert.Equal(LogType.Both, lOptions.CurrentLogType);
                    Assert.True(ConnectionLogManager.Enabled);

                    // The request goes to the proxy port, not straight to LocalServer, so the
                    // answer shows that the proxy forwarded it.
                    Assert.EndsWith("hello /logged", Exchange(lPort, "GET /logged HTTP/1.1\r\nHost: x\r\n\r\n"));
                    // The entry can appear after the exchange returns, so the file is polled until
                    // it holds the URL.
                    Ui.WaitFor(() => File.Exists(lLog) && File.ReadAllText(lLog).Contains("/logged"), "the log entry");
                    // Expected shape: the client IP, byte counts in and out and a duration in ms,
                    // then on the next line the numbered request and its URL, each field closed by
                    // a bar.
                    Assert.Matches(@"\|127\.0\.0\.1\|\s+\d+bytes in\|\s+\d+bytes out\|\s+\d+ms\|\r\n\s+\[Request #1\]\s+/logged\|", File.ReadAllText(lLog));

                    Ui.Run(() =>
                    {
                        DataGridView lGrid = Ui.Field<DataGridView>(Ui.Main.FreInspectors, "dvConnectionView");
                        // Rows are bound to ConnectionView items, so the URL is read from the
                        // bound object.
                        Assert.Contains(lGrid.Rows.Cast<DataGridViewRow>(), r => ((ConnectionView)r.DataBoundItem).WebUrl == "/logged");
                        Ui.Call(Ui.Main, "tiLogFile_Click", null, EventArgs.Empty);
                        Assert.Contains("[Request #1]", Ui.Field<TextBox>(lLogView, "txtLogFile").Text);

                        lLogType.SelectedIndex = (int)LogType.File;
                        Ui.Call(Ui.Main, "tiInspector_Click", null, EventArgs.Empty);
                        // With File alone the grid gets no data source, and the not-available
                        // panel is shown in place of the connections view.
                        Assert.Null(lGrid.DataSource);
                        Assert.True(Ui.Field<Panel>(Ui.Main.FreInspectors, "pnlDataNotAvailable").Visible);
                        Assert.False(Ui.Field<SplitContainer>(Ui.Main.FreInspectors, "spConnections").Visible);
                    });
                }
                finally
                {
                    Ui.Run(() =>
                    {
                        // The proxy is stopped and the log type set back to None before the
                        // original addresses and log name are restored.
                        Ui.Call(Ui.Main, "mnuStop_Click", null, EventArgs.Empty);
                        lLogType.SelectedIndex = (int)LogType.None;
                        lOptions.OutputFileName = lOldLog;
                        lOptions.SourcePort = lOldPort;
                        lOptions.DestinationIP = lOldHost;
                        lOptions.DestinationPort = lOldDestination;
                        Ui.Call(Ui.Main, "tiInspector_Click", null, EventArgs.Empty);
                    });
                    File.Delete(lLog);
                }
            }
        }

        /// <summary>
        /// Checks that an exception thrown while the UI thread handles a paint message reaches
        /// Program.OnThreadException and opens FrmErrorDialog showing the message.
        /// </summary>
        [Fact]
        public void AnErrorInAUiEventShowsTheErrorDialog()
        {
            // Attached as Program.Main attaches it.
            ThreadExceptionEventHandler lHandler = (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler),
                typeof(Program).GetMethod("OnThreadException", BindingFlags.NonPublic | BindingFlags.Static));
            // A throwing Paint handler: paints come through the window procedure, as clicks do
            // (Mono's timers don't).
            PaintEventHandler lThrow = null;
            // The handler detaches itself before throwing, so only the first paint fails and later
            // repaints, including those caused by the error dialog, draw normally.
            lThrow = (s, e) =>
            {
                Ui.Main.FreInspectors.Paint -= lThrow;
                throw new InvalidOperationException("broken handler");
            };
            Ui.Run(() =>
            {
                Application.ThreadException += lHandler;
                Ui.Main.FreInspectors.Paint += lThrow;
                // Invalidate only queues a paint, so the throw happens later in the message loop,
                // where Application.ThreadException receives it, not inside Ui.Run.
                Ui.Main.FreInspectors.Invalidate();
            });
            try
            {
                FrmErrorDialog lDialog = WaitForForm<FrmErrorDialog>();
                // The message is searched for in the joined text of the dialog's direct controls,
                // whichever of them shows it.
                Assert.Contains("broken handler", (string)lDialog.Invoke(new Func<string>(() =>
                    string.Join("|", lDialog.Controls.Cast<Control>().Select(c => c.Text)))));
            }
            finally
            {
                Ui.Run(() =>
                {
                    Application.ThreadException -= lHandler;
                    // Removing the handler again does nothing if it already removed itself.
                    Ui.Main.FreInspectors.Paint -= lThrow;
                    // ToList copies the list first because closing a form changes
                    // Application.OpenForms.
                    foreach (FrmErrorDialog lDialog in Application.OpenForms.OfType<FrmErrorDialog>().ToList())
                        lDialog.Close();
                });
            }
        }

        /// <summary>
        /// Sets the log file name and clicks OK without waiting, since OK may open a modal message.
        /// </summary>
        private static void Click(FrmOption aDialog, string aLogFile)
        {
            // Invoke waits until the text is set, so the click queued below sees the new path.
            aDialog.Invoke(new Action(() => Ui.Field<TextBox>(aDialog, "txtOutputFileName").Text = aLogFile));
            aDialog.BeginInvoke(new Action(() => Ui.Field<Button>(aDialog, "butOK").PerformClick()));
        }

        internal static T WaitForForm<T>(Func<T, bool> aMatch = null) where T : Form
        {
            T lForm = null;
            // The assignment inside the predicate keeps the form that matched; only visible forms
            // count, and the type name labels the wait.
            Ui.WaitFor(() => (lForm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (aMatch == null || aMatch(f)))) != null, typeof(T).Name);
            return lForm;
        }

        /// <summary>
        /// Sends one raw HTTP request to 127.0.0.1 and returns the answer, then closes the connection.
        /// </summary>
        internal static string Exchange(int aPort, string aRequest)
        {
            using (TcpClient lClient = new TcpClient("127.0.0.1", aPort))
            using (NetworkStream lStream = lClient.GetStream())
            {
                byte[] lBytes = Encoding.ASCII.GetBytes(aRequest);
                lStream.Write(lBytes, 0, lBytes.Length);
                // A read that waits longer than 10 seconds fails instead of hanging the test.
                lStream.ReadTimeout = 10000;
                // The answer is read with LocalServer.ReadRequest, and the using blocks close the
                // stream and the connection afterwards.
                return LocalServer.ReadRequest(lStream);
            }
        }
    }
}
