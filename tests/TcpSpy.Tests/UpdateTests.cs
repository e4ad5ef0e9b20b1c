/*
 * Tests the program's update path in three ways. First, the menu check and the start-up check run
 * against a local HttpListener on the configured update address. Second, CheckForUpdate,
 * DownloadUpdate, UnzipUpdate and CleanUpUpdate run against the test host's folder. Third, two
 * end-to-end runs use copied TcpSpy.exe processes. Serve answers the configured path with the
 * description and any other path with the zip, or with 404 when no zip is given. Answer drives the
 * message boxes the UI opens, and each test deletes the Update or temporary folders it creates.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Manager;
using Xunit;

namespace Daldevel.TcpSpy.Tests
{
    /// <summary>
    /// The update description's address is the test host's UpdateUrl (App.config, a fixed port on
    /// 127.0.0.1); Serve answers there while the test needs it. The main window is up before
    /// anything is served, so that its silent check at start finds nothing.
    /// </summary>
    public class UpdateTests
    {
        /// <summary>
        /// The port and path come from the test host's configuration, and Serve listens on that
        /// port and tells the two paths apart.
        /// </summary>
        private static readonly Uri fUrl = new Uri(ConfigurationManager.AppSettings["UpdateUrl"]);

        private static string Description(string aVersion, string aUrlLine = "TcpSpy.Url=http://127.0.0.1:{0}/tcpspyupdate.zip")
        {
            return "TcpSpy.Version=" + aVersion + "\n" + string.Format(aUrlLine, fUrl.Port) + "\n";
        }

        private static HttpListener Serve(string aDescription, byte[] aZip = null)
        {
            // The empty Ui.Run makes sure the window has started before the listener comes up.
            Ui.Run(() => { });
            HttpListener lListener = new HttpListener();
            // The prefix covers every path on the port, so both the description and the zip are
            // served here.
            lListener.Prefixes.Add("http://127.0.0.1:" + fUrl.Port + "/");
            lListener.Start();
            new Thread(() =>
            {
                // Disposing the returned listener makes GetContext throw, and the empty catch ends
                // this thread.
                try
                {
                    while (true)
                    {
                        HttpListenerContext lContext = lListener.GetContext();
                        // The configured description path gets the description, and any other path
                        // gets aZip.
                        byte[] lBody = lContext.Request.Url.AbsolutePath == fUrl.AbsolutePath ? Encoding.ASCII.GetBytes(aDescription) : aZip;
                        if (lBody == null)
                        {
                            lContext.Response.StatusCode = 404;
                            lBody = new byte[0];
                        }
                        lContext.Response.KeepAlive = false;
                        lContext.Response.ContentLength64 = lBody.Length;
                        lContext.Response.OutputStream.Write(lBody, 0, lBody.Length);
                        lContext.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
            return lListener;
        }

        /// <summary>
        /// Runs aAction on the UI thread, answers the message box it opens and returns the box's text.
        /// </summary>
        private static string Answer(Action aAction, DialogResult aAnswer)
        {
            // BeginInvoke rather than Invoke: the modal box blocks aAction on the UI thread, so
            // this thread has to stay free to find and answer it.
            Ui.Main.BeginInvoke(aAction);
            Form lBox = null;
            // The box is looked up by type name through Ui.Run, which still gets through while the
            // box is modal because a modal loop keeps handling invokes.
            Ui.WaitFor(() => (lBox = Ui.Run(() => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"))) != null, "the message box");
            // Setting DialogResult on a modal form closes it with that answer.
            Ui.Run(() => lBox.DialogResult = aAnswer);
            Ui.WaitFor(() => Ui.Run(() => !Application.OpenForms.OfType<Form>().Contains(lBox)), "the message box to close");
            // The text is read from the closed box's msgbox_text field.
            return Ui.Field<string>(lBox, "msgbox_text");
        }

        [Fact]
        public void CheckForNewVersionOffersTheNewerVersionSaysUpToDateAndReportsAnUnreachableServer()
        {
            // Fetched once on the UI thread, and its PerformClick is later handed to Answer to run
            // there.
            ToolStripMenuItem lMenu = Ui.Run(() => Ui.Field<ToolStripMenuItem>(Ui.Main, "mnuCheckForNewVersion"));
            // A version far above the test assembly's is offered as new, and No declines it.
            using (Serve(Description("99.0.0.0")))
                Assert.StartsWith("A new version (99.0.0.0) is available", Answer(lMenu.PerformClick, DialogResult.No));
            // The program's own version must be reported as up to date.
            using (Serve(Description(typeof(Core).Assembly.GetName().Version.ToString())))
                Assert.Equal("Your current version is up to date!", Answer(lMenu.PerformClick, DialogResult.OK));
            // Nothing served: the failure goes on to the error handler, not told as up to date.
            IAsyncResult lCheck = Ui.Main.BeginInvoke(new Action(lMenu.PerformClick));
            Ui.WaitFor(() => lCheck.IsCompleted, "the check's error");
            Assert.IsType<WebException>(Record.Exception(() => Ui.Main.EndInvoke(lCheck)).InnerException);

            // At start, a download that fails reaches the error handler, then the connection dialog opens.
            Exception lError = null;
            // Records what the UI thread reports to Application.ThreadException during the
            // start-up path.
            ThreadExceptionEventHandler lHandler = (s, e) => lError = e.Exception;
            // Subscribed through the UI thread and removed in finally, so later tests run without
            // this handler.
            Ui.Run(() => Application.ThreadException += lHandler);
            try
            {
                Forms.FrmConnection lDialog;
                using (Serve(Description("99.0.0.0")))
                {
                    Answer(() => Ui.Call(Ui.Main, "FrmMain_Shown", null, EventArgs.Empty), DialogResult.Yes);
                    // The connection dialog opening shows that start-up went on after the error.
                    lDialog = OptionsTests.WaitForForm<Forms.FrmConnection>();
                }
                lDialog.Invoke(new Action(lDialog.Close));
                Assert.Contains("404", lError.Message);
            }
            finally
            {
                Ui.Run(() => Application.ThreadException -= lHandler);
                // Removes the Update folder beside the test host, whether or not the assertions
                // passed.
                string lUpdate = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Consts.UPDATE_DIRECTORY);
                if (Directory.Exists(lUpdate))
                    Directory.Delete(lUpdate, true);
            }
        }

        [Fact]
        public void CheckForUpdateOffersNothingForTheSameVersionOrWithoutVersionOrUrl()
        {
            string lSame = typeof(Core).Assembly.GetName().Version.ToString();
            // The same version, a description with no URL line, and an empty description must each
            // give null.
            foreach (string lDescription in new[] { Description(lSame), Description("99.0.0.0", ""), "" })
                using (Serve(lDescription))
                    Assert.Null(UpdateManager.CheckForUpdate());
        }

        [Fact]
        public void DownloadUpdateFetchesTheZipIntoUpdateWhereUnzipUpdateUnpacksItAndCleanUpUpdateRemovesIt()
        {
            // Builds a zip holding de/TcpSpy.resources.dll with the text "new" in a unique temp
            // folder, keeps its bytes, and deletes both folder and file.
            string lSource = Path.Combine(Path.GetTempPath(), "tcpspy-zip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(lSource, "de"));
            File.WriteAllText(Path.Combine(lSource, "de", "TcpSpy.resources.dll"), "new");
            ZipFile.CreateFromDirectory(lSource, lSource + ".zip");
            byte[] lZip = File.ReadAllBytes(lSource + ".zip");
            Directory.Delete(lSource, true);
            File.Delete(lSource + ".zip");
            // Under the test host the program's folder is the test host's.
            string lUpdate = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Consts.UPDATE_DIRECTORY);
            try
            {
                using (Serve(Description("99.0.0.0"), lZip))
                    Ui.Run(() =>
                    {
                        Assert.Equal(new Version(99, 0, 0, 0), UpdateManager.CheckForUpdate());
                        UpdateManager.DownloadUpdate();
                        UpdateManager.UnzipUpdate();
                    });
                // The downloaded file must equal the served bytes, and the unzipped resource must
                // keep its de subfolder.
                Assert.Equal(lZip, File.ReadAllBytes(Path.Combine(lUpdate, Consts.UPDATE_LOCAL_FILE_NAME)));
                Assert.Equal("new", File.ReadAllText(Path.Combine(lUpdate, "de", "TcpSpy.resources.dll")));
                // Removes the whole folder, and the finally block also removes it if an assertion
                // fails first.
                UpdateManager.CleanUpUpdate();
                Assert.False(Directory.Exists(lUpdate));
            }
            finally
            {
                if (Directory.Exists(lUpdate))
                    Directory.Delete(lUpdate, true);
            }
        }

        /// <summary>Ends the programs started from aProgram, then deletes that folder.</summary>
        private static void RemoveProgram(string aProgram)
        {
            // Reads each process's command line from /proc, which exists on Linux; processes that
            // have exited or cannot be read are skipped.
            foreach (Process lProcess in Process.GetProcesses())
                try
                {
                    if (File.ReadAllText("/proc/" + lProcess.Id + "/cmdline").Contains(aProgram))
                        lProcess.Kill();
                }
                catch (Exception)
                {
                }
            // Deleted only after the processes running from the folder have been killed.
            Directory.Delete(aProgram, true);
        }

        /// <summary>Runs xdotool on the test's display and returns what it printed.</summary>
        private static string XDoTool(string aArguments)
        {
            // With UseShellExecute off, xdotool is looked up on PATH.
            ProcessStartInfo lStartInfo = new ProcessStartInfo("xdotool", aArguments);
            lStartInfo.UseShellExecute = false;
            lStartInfo.RedirectStandardOutput = true;
            using (Process lProcess = Process.Start(lStartInfo))
            {
                // Reads output to the end before waiting, so a full pipe cannot stall the child.
                string lOutput = lProcess.StandardOutput.ReadToEnd();
                lProcess.WaitForExit();
                return lOutput.Trim();
            }
        }

        [Fact]
        public void AnUpdateAcceptedAtStartClosesTheMainWindowSoItsPlacementIsSaved()
        {
            // The build folder holds the program's exe and the libraries it loads.
            string lBuild = AppDomain.CurrentDomain.BaseDirectory;
            string lProgram = Path.Combine(Path.GetTempPath(), "tcpspy-handover-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lProgram);
            try
            {
                // The copy runs from a fresh temp folder, so the options it saves land there.
                foreach (string lFile in new[] { "TcpSpy.exe", "TcpSpy.exe.config", "Daldevel.Utils.dll", "Stubs.dll" })
                    File.Copy(Path.Combine(lBuild, lFile), Path.Combine(lProgram, lFile));
                // The program asks the test's address.
                string lConfig = Path.Combine(lProgram, "TcpSpy.exe.config");
                // The regex rewrites every value="..." in the copied config, not only the update
                // address.
                File.WriteAllText(lConfig, Regex.Replace(File.ReadAllText(lConfig), "value=\"[^\"]*\"", "value=\"" + fUrl + "\""));
                // A zip of that same folder is what Serve hands out as the update.
                ZipFile.CreateFromDirectory(lProgram, lProgram + ".zip");
                using (Serve(Description("99.0.0.0"), File.ReadAllBytes(lProgram + ".zip")))
                using (Process lOld = Process.Start(new ProcessStartInfo(Path.Combine(lProgram, "TcpSpy.exe")) { UseShellExecute = false }))
                {
                    // The program's own start-up check asks; Yes is clicked as a user clicks it.
                    Ui.WaitFor(() => XDoTool("search --name ^Yes$") != "", "the update question", 30);
                    // %1 is the first window found, and the click lands 5 pixels in from its
                    // corner.
                    XDoTool("search --name ^Yes$ mousemove --window %1 5 5 click 1");
                    Assert.True(lOld.WaitForExit(30000), "the old program ends");
                }
                // Loads the options the old program saved as it ended and requires a window size
                // in them.
                Option lSaved = (Option)Utils.SerializationUtils.LoadObjectFromFile(Path.Combine(lProgram, Consts.OPTION_FILENAME), typeof(Option));
                Assert.True(lSaved.FrmMainInfo.Width > 0 && lSaved.FrmMainInfo.Height > 0, "the window placement is saved");
            }
            finally
            {
                RemoveProgram(lProgram);
                File.Delete(lProgram + ".zip");
            }
        }

        [Fact]
        public void TheNewExeWaitsForTheOldProgramThenCopiesItselfOverItAndStartsIt()
        {
            string lBuild = AppDomain.CurrentDomain.BaseDirectory;
            string lProgram = Path.Combine(Path.GetTempPath(), "tcpspy-update-" + Guid.NewGuid().ToString("N"));
            string lUpdate = Path.Combine(lProgram, Consts.UPDATE_DIRECTORY);
            Directory.CreateDirectory(lUpdate);
            try
            {
                foreach (string lFile in new[] { "TcpSpy.exe", "TcpSpy.exe.config", "Daldevel.Utils.dll", "Stubs.dll" })
                    File.Copy(Path.Combine(lBuild, lFile), Path.Combine(lUpdate, lFile));
                // Neither this file nor the options file below may be copied into the program
                // folder, as the checks after the run require.
                File.WriteAllText(Path.Combine(lUpdate, Consts.UPDATE_LOCAL_FILE_NAME), "zip");
                File.WriteAllText(Path.Combine(lUpdate, Consts.OPTION_FILENAME), "options");
                File.WriteAllText(Path.Combine(lProgram, "TcpSpy.exe"), "old");

                // Started as StartUpdate starts it.
                ProcessStartInfo lStartInfo = new ProcessStartInfo(Path.Combine(lUpdate, "TcpSpy.exe"), "\"" + lProgram + "\"");
                lStartInfo.UseShellExecute = false;
                // The test expects the new exe to keep waiting while this input stays open and to
                // carry on once it is closed.
                lStartInfo.RedirectStandardInput = true;
                using (Process lNewExe = Process.Start(lStartInfo))
                {
                    // Still running after 1.5 s with the old exe unchanged shows it waits.
                    Assert.False(lNewExe.WaitForExit(1500));
                    Assert.Equal("old", File.ReadAllText(Path.Combine(lProgram, "TcpSpy.exe")));
                    lNewExe.StandardInput.Close();
                    Assert.True(lNewExe.WaitForExit(20000));
                }
                // The program folder's exe must now match the build's byte for byte.
                Assert.Equal(File.ReadAllBytes(Path.Combine(lBuild, "TcpSpy.exe")), File.ReadAllBytes(Path.Combine(lProgram, "TcpSpy.exe")));
                Assert.False(File.Exists(Path.Combine(lProgram, Consts.UPDATE_LOCAL_FILE_NAME)) || File.Exists(Path.Combine(lProgram, Consts.OPTION_FILENAME)));
                // The restarted program removes Update/ by itself, and up to 20 s is allowed.
                Ui.WaitFor(() => !Directory.Exists(lUpdate), "the restarted program to remove Update/");
            }
            finally
            {
                // Also ends the program that was restarted from the folder.
                RemoveProgram(lProgram);
            }
        }
    }
}
