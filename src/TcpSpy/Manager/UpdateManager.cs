using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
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
        // The new exe's standard input: open until this program has exited.
        private static Process fUpdateProcess;
        #endregion

        #region Private Methods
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

        private static WebResponse GetResponse(string aUrl)
        {
            WebRequest lRequest = WebRequest.Create(aUrl);
            lRequest.Timeout = TIMEOUT;
            return lRequest.GetResponse();
        }

        /// <summary>
        /// Mono runs a managed exe started this way itself. Its standard input is a pipe from this
        /// program, which closes when this program exits.
        /// </summary>
        private static Process StartProgram(string aExeFileName, string aArguments)
        {
            ProcessStartInfo lStartInfo = new ProcessStartInfo(aExeFileName, aArguments);
            lStartInfo.UseShellExecute = false;
            lStartInfo.RedirectStandardInput = true;
            lStartInfo.WorkingDirectory = Path.GetDirectoryName(aExeFileName);
            return Process.Start(lStartInfo);
        }

        /// <summary>
        /// Copies aSource over aTarget, or deletes the folder aSource when aTarget is null. Retries
        /// every 200 ms while a file is locked (by a process that is ending, under Windows).
        /// </summary>
        private static void Retry(string aSource, string aTarget, int aAttempts)
        {
            for (int i = 0; ; i++)
            {
                try
                {
                    if (aTarget == null)
                        Directory.Delete(aSource, true);
                    else
                        File.Copy(aSource, aTarget, true);
                    return;
                }
                catch (Exception e)
                {
                    if (i >= aAttempts || !(e is IOException || e is UnauthorizedAccessException))
                        throw;
                    Thread.Sleep(200);
                }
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
                    // Under Mono the form's Update() paints neither the label nor a newly shown
                    // form.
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
            fUpdateProcess = StartProgram(Path.Combine(UpdateDirectory, Path.GetFileName(Application.ExecutablePath)), "\"" + ProgramDirectory + "\"");
            // Closed, not Application.Exit: under Mono Exit skips FormClosed, where the window
            // placement is saved.
            Core.FrmMain.Close();
        }

        /// <summary>
        /// Runs from the Update folder. Under Mono files are not locked, so it first waits until
        /// the old program has exited: then its standard input ends.
        /// </summary>
        public static void CompleteUpdate(string aTargetDirectory)
        {
            string lExeName = Path.GetFileName(Application.ExecutablePath);
            Console.OpenStandardInput().ReadByte();

            foreach (string lFile in Directory.GetFiles(ProgramDirectory, "*", SearchOption.AllDirectories))
            {
                if (Path.GetFileName(lFile) == Consts.UPDATE_LOCAL_FILE_NAME || Path.GetFileName(lFile) == Consts.OPTION_FILENAME)
                    continue;

                string lTarget = Path.Combine(aTargetDirectory, lFile.Substring(ProgramDirectory.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(lTarget));
                Retry(lFile, lTarget, 100);
            }

            StartProgram(Path.Combine(aTargetDirectory, lExeName), string.Empty);
        }

        public static void CleanUpUpdate()
        {
            try
            {
                if (Directory.Exists(UpdateDirectory))
                    Retry(UpdateDirectory, null, 10);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
        #endregion
    }
}
