using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Daldevel.TcpSpy.Forms;

namespace Daldevel.TcpSpy.Manager
{
    /// <summary>
    /// Update in four steps: the running program checks the description at the "UpdateUrl" setting,
    /// downloads and unpacks the zip into the Update folder and starts the new exe there with its
    /// own folder as argument; that one copies itself over the old files and starts the program
    /// again, which deletes the Update folder.
    /// </summary>
    public static class UpdateManager
    {
        #region Fields
        private const int TIMEOUT = 5000;
        private static string fUpdateUrl;
        #endregion

        #region Private Methods
        [DllImport("libc")]
        private static extern int getppid();

        private static string ProgramDirectory
        {
            get { return Path.GetDirectoryName(Application.ExecutablePath); }
        }

        private static string UpdateDirectory
        {
            get { return Path.Combine(ProgramDirectory, Consts.UPDATE_DIRECTORY); }
        }

        private static string UpdateFileName
        {
            get { return Path.Combine(UpdateDirectory, Consts.UPDATE_LOCAL_FILE_NAME); }
        }

        private static bool IsMono
        {
            get { return Type.GetType("Mono.Runtime") != null; }
        }

        private static WebResponse GetResponse(string aUrl)
        {
            WebRequest lRequest = WebRequest.Create(aUrl);
            lRequest.Timeout = TIMEOUT;
            return lRequest.GetResponse();
        }

        /// <summary>
        /// Under Mono an exe is run by the current runtime, with the exe as its first argument.
        /// </summary>
        private static void StartProgram(string aExeFileName, string aArguments)
        {
            ProcessStartInfo lStartInfo = IsMono
                ? new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + aExeFileName + "\" " + aArguments)
                : new ProcessStartInfo(aExeFileName, aArguments);
            lStartInfo.UseShellExecute = false;
            lStartInfo.WorkingDirectory = Path.GetDirectoryName(aExeFileName);
            Process.Start(lStartInfo);
        }

        /// <summary>
        /// Retries every 200 ms while a file is locked (by a process that is ending, under Windows).
        /// </summary>
        private static void Retry(Action aAction, int aAttempts)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    aAction();
                    return;
                }
                catch (IOException)
                {
                    if (i >= aAttempts)
                        throw;
                }
                catch (UnauthorizedAccessException)
                {
                    if (i >= aAttempts)
                        throw;
                }
                Thread.Sleep(200);
            }
        }
        #endregion

        #region Public Methods
        public static Version CheckForUpdate()
        {
            Version lVersion = null;
            fUpdateUrl = null;

            using (WebResponse lResponse = GetResponse(ConfigurationManager.AppSettings["UpdateUrl"]))
            using (StreamReader lReader = new StreamReader(lResponse.GetResponseStream()))
            {
                string lLine;
                while ((lLine = lReader.ReadLine()) != null)
                {
                    lLine = lLine.Trim();
                    if (lLine.StartsWith(Consts.UPDATE_TCP_SPY_VERSION))
                        lVersion = new Version(lLine.Substring(Consts.UPDATE_TCP_SPY_VERSION.Length));
                    else if (lLine.StartsWith(Consts.UPDATE_TCP_SPY_URL))
                        fUpdateUrl = lLine.Substring(Consts.UPDATE_TCP_SPY_URL.Length);
                }
            }

            if (lVersion == null || fUpdateUrl == null || lVersion <= Assembly.GetExecutingAssembly().GetName().Version)
                return null;

            return lVersion;
        }

        public static void DownloadUpdate()
        {
            if (Directory.Exists(UpdateDirectory))
                Directory.Delete(UpdateDirectory, true);
            Directory.CreateDirectory(UpdateDirectory);

            using (FrmDownloadUpgrade lFrmDownloadUpgrade = new FrmDownloadUpgrade())
            using (WebResponse lResponse = GetResponse(fUpdateUrl))
            using (Stream lStream = lResponse.GetResponseStream())
            using (FileStream lFile = File.Create(UpdateFileName))
            {
                lFrmDownloadUpgrade.Show();
                lFrmDownloadUpgrade.Length = lResponse.ContentLength;

                byte[] lBuffer = new byte[8192];
                int lRead;
                while ((lRead = lStream.Read(lBuffer, 0, lBuffer.Length)) > 0)
                {
                    lFile.Write(lBuffer, 0, lRead);
                    lFrmDownloadUpgrade.Position = lFile.Length;
                    // Under Mono the form's Update() paints neither the label nor a newly shown form.
                    Application.DoEvents();
                }
            }
        }

        public static void UnzipUpdate()
        {
            ZipFile.ExtractToDirectory(UpdateFileName, UpdateDirectory);
        }

        public static void StartUpdate()
        {
            StartProgram(Path.Combine(UpdateDirectory, Path.GetFileName(Application.ExecutablePath)), "\"" + ProgramDirectory + "\"");
            Application.Exit();
        }

        /// <summary>
        /// Runs from the Update folder. Under Mono files are not locked, so it first waits until the
        /// old program (its parent process) has exited; a zombie's command line reads empty.
        /// </summary>
        public static void CompleteUpdate(string aTargetDirectory)
        {
            string lExeName = Path.GetFileName(Application.ExecutablePath);

            if (IsMono && Environment.OSVersion.Platform == PlatformID.Unix)
            {
                string lParentCommandLine = "/proc/" + getppid() + "/cmdline";
                while (File.Exists(lParentCommandLine) && File.ReadAllText(lParentCommandLine).Contains(lExeName))
                    Thread.Sleep(200);
            }

            foreach (string lFile in Directory.GetFiles(ProgramDirectory, "*", SearchOption.AllDirectories))
            {
                if (Path.GetFileName(lFile) == Consts.UPDATE_LOCAL_FILE_NAME || Path.GetFileName(lFile) == Consts.OPTION_FILENAME)
                    continue;

                string lTarget = Path.Combine(aTargetDirectory, lFile.Substring(ProgramDirectory.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(lTarget));
                Retry(() => File.Copy(lFile, lTarget, true), 100);
            }

            StartProgram(Path.Combine(aTargetDirectory, lExeName), string.Empty);
        }

        public static void CleanUpUpdate()
        {
            try
            {
                if (Directory.Exists(UpdateDirectory))
                    Retry(() => Directory.Delete(UpdateDirectory, true), 10);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
        #endregion
    }
}
