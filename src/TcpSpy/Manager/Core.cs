/*
 * Holds the application's shared state in static members: the options, the main form, the open
 * sessions with their inspector and statistics frames, the pause, server and view states, and the
 * registration status. LoadOptions must run before anything reads Options, which is null until
 * then. Options come from Options.config beside the executable, and any failure to load them gives
 * default options instead. Setting Paused, ServerState or View refreshes the main form's controls,
 * and the form is created on first use.
 */
namespace Daldevel.TcpSpy.Manager
{
    using Daldevel.LicenseManager;

    using Daldevel.TcpSpy.Business;
    using Daldevel.TcpSpy.Forms;
    using Daldevel.TcpSpy.Frames;
    using Daldevel.Utils;

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;

    public static class Core
    {
        private static FrmMain fFrmMain;
        /// <summary>
        /// Null until CheckRegistration first runs; IsRegistered and IsTrial run it on demand and
        /// then return the cached value.
        /// </summary>
        private static bool? fIsRegistered;
        private static bool? fIsTrial;
        private static bool fPaused;
        private static List<ProfileSession> fSessions = new List<ProfileSession>();
        private static List<FreInspectors> fSessionInspectors = new List<FreInspectors>();
        private static List<FreStatistics> fSessionStatistics = new List<FreStatistics>();
        private static Option fOptions;
        private static UIView fView;
        private static ServerState fServerState;

        public static void CheckRegistration()
        {
            // Both flags are reset first, so a later check after a new serial drops an earlier
            // result. A serial of exactly "Trial" marks a trial. Any other serial has its dashes
            // removed and counts as registered only if the extracted key matches the registration
            // name and the product strings given.
            fIsRegistered = false;
            fIsTrial = false;
            if (Options.RegistrationSerial == "Trial")
            {
                fIsTrial = true;
            }
            else
            {
                License lKey = License.ExtractKey(Options.RegistrationSerial.Replace("-", ""));
                if (lKey != null && lKey.Match(Options.RegistrationName, "TCP Spy .Net", "2.0"))
                {
                    fIsRegistered = true;
                }
            }
        }

        /// <summary>
        /// The session is closed in Options.MRU and removed from the session list before the main
        /// form updates its controls.
        /// </summary>
        public static void CloseSession(ProfileSession aSession)
        {
            Options.MRU.CloseFile(aSession.FileName);
            fSessions.Remove(aSession);
            FrmMain.SetControlStates();
        }
        public static void LoadOptions()
        {
            try
            {
                fOptions = (Option)SerializationUtils.LoadObjectFromFile(OptionFileName, typeof(Option), true);
            }
            catch
            {
                fOptions = new Option();
            }
        }

        public static void RegisterVersion(bool aCloseOnCancel)
        {
            // Nothing happens when already registered. Cancelling exits the application only when
            // aCloseOnCancel is set; any other dialog result checks the registration again and
            // saves the options.
            if (!IsRegistered)
            {
                using (FrmRegistration lFrmRegistration = new FrmRegistration())
                {
                    if (lFrmRegistration.ShowDialog() == DialogResult.Cancel)
                    {
                        if (aCloseOnCancel)
                        {
                            Application.Exit();
                        }
                    }
                    else
                    {
                        CheckRegistration();
                        SaveOptions();
                    }
                }
            }
        }

        public static void SaveOptions()
        {
            SerializationUtils.SaveObjectToFile(OptionFileName, fOptions);
        }

        /// <summary>
        /// The first entry of Sessions; reading or setting it while the list is empty throws.
        /// </summary>
        public static ProfileSession MonitoringSession
        {
            get { return fSessions[0]; }
            set { fSessions[0] = value; }
        }

        public static FrmMain FrmMain
        {
            get
            {
                if (fFrmMain == null)
                {
                    fFrmMain = new FrmMain();
                }
                return fFrmMain;
            }
        }

        public static bool IsProEdition
        {
            get { return false; }
        }

        public static bool IsRegistered
        {
            get
            {
                if (!fIsRegistered.HasValue)
                {
                    CheckRegistration();
                }
                return fIsRegistered.Value;
            }
        }

        public static bool IsTrial
        {
            get
            {
                if (!fIsTrial.HasValue)
                {
                    CheckRegistration();
                }
                return fIsTrial.Value;
            }
        }

        public static bool IsTrialExpired
        {
            get { return TrialRemaningDays <= 0; }
        }

        public static string OptionFileName
        {
            get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Options.config"); }
        }

        public static Option Options
        {
            get { return fOptions; }
        }

        public static bool Paused
        {
            get { return fPaused; }
            set
            {
                fPaused = value;
                FrmMain.SetControlStates();
            }
        }

        public static ServerState ServerState
        {
            get
            {
                return fServerState;
            }
            set
            {
                fServerState = value;
                FrmMain.SetControlStates();
            }
        }

        /// <summary>
        /// Thirty minus the whole days since the executable was last written, or 0 when that time
        /// lies in the future. Written 12 days and 5 hours ago gives 18; written 31 days ago gives
        /// -1, which IsTrialExpired treats as expired, just like 0.
        /// </summary>
        public static int TrialRemaningDays
        {
            get
            {
                FileInfo fileInfo = new FileInfo(Application.ExecutablePath);
                DateTime fileDate = fileInfo.LastWriteTime;
                if (DateTime.Now < fileDate)
                {
                    return 0;
                }
                TimeSpan ts = DateTime.Now - fileDate;
                return 30 - ts.Days;
            }
        }

        public static UIView View
        {
            get { return fView; }
            set
            {
                fView = value;
                FrmMain.SetControlStates();
            }
        }

        public static List<ProfileSession> Sessions
        {
            get { return fSessions; }
        }

        public static List<FreInspectors> SessionInspectors
        {
            get { return fSessionInspectors; }
        }

        public static List<FreStatistics> SessionStatistics
        {
            get { return fSessionStatistics; }
        }
    }
}
