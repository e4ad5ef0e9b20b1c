/*
 * Program entry point. Given exactly one argument, it completes a pending update and exits without
 * showing any window. Otherwise it sets up visual styles and error-dialog defaults, deletes old
 * update files, shows the splash screen for 1.5 seconds, then runs the message loop on
 * Core.FrmMain. OnThreadException ignores one reentrant grid error and shows every other UI-thread
 * exception in an error dialog.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using Daldevel.TcpSpy.Manager;
using Daldevel.TcpSpy.Forms;
using Daldevel.ToolBox.Component;
using Daldevel.ToolBox.Gui;

namespace Daldevel.TcpSpy
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] aArgs)
        {
            // Registered before anything else, so every later UI-thread exception reaches the
            // handler.
            Application.ThreadException += OnThreadException;

            // Any other argument count, including zero or two, takes the normal start.
            if (aArgs.Length == 1)
            {
                UpdateManager.CompleteUpdate(aArgs[0]);
                Application.Exit();
                return;
            }

            Application.EnableVisualStyles();
            // This has to run before the first window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);

            //  Setup default messages on exceptions
            FrmErrorDialog.DefaultText = "Unexpected error, contact us at www.support-site.example";
            FrmErrorDialog.DefaultTitle = "TCP Spy .Net";

            //  Delete old update files
            UpdateManager.CleanUpUpdate();

            //  show SplashScreen
            using (var lSplashScreen = new FrmSplashScreen())
            {
                SplashScreenManager.ShowSplashScreen(lSplashScreen);

                try
                {
                    Thread.Sleep(1500);
                }
                finally
                {
                    SplashScreenManager.CloseSplashScreen();
                }
            }

            //  run the app.
            Application.Run(Core.FrmMain);
        }

        static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                // Matched on type and exact message text; any other InvalidOperationException
                // still reaches the dialog.
                if (e.Exception is InvalidOperationException && e.Exception.Message.Contains("Operation is not valid because it results in a reentrant call to the SetCurrentCellAddressCore function."))
                    return;

                FrmErrorDialog.ShowErrorDialog(e.Exception, FrmErrorDialog.DefaultText, FrmErrorDialog.DefaultTitle);
            }
            catch (Exception exc)
            {
                try
                {
                    MessageBox.Show(
                        string.Format("Fatal Error: {0}\r\n\r\nStack Trace:\r\n{1}", exc.ToString(), exc.StackTrace),
                        "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }
    }
}
