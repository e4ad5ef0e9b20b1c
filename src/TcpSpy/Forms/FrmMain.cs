/*
 * Main window of a traffic monitor that forwards a local port to a destination and shows what
 * passes through. It hosts menus, a toolbar, a collapsible side bar, one tab per session and
 * several docked panels. ConnectionManager raises its events on other threads. The Invoke*
 * handlers marshal each event onto the UI thread, where it updates Manager.Core.MonitoringSession
 * and the inspector frames. Shared state lives in Manager.Core (Options, Sessions,
 * SessionInspectors, SessionStatistics, ServerState, Paused, View); handlers change it and then
 * call SetControlStates to bring the controls back in line. Load wires the events and creates the
 * first session tab, Shown runs the startup checks, and FormClosed unwires the events, closes
 * sessions and saves options.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Daldevel.ToolBox.Component;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;
using Daldevel.TcpSpy.Properties;
using Daldevel.Utils;
using Daldevel.TcpSpy.Frames;

namespace Daldevel.TcpSpy.Forms
{
    public class FrmMain : FrmBase
    {
        /// <summary>
        /// Owns the tray icon, the tray menu and the memory timer, so Dispose releases them
        /// together with the form.
        /// </summary>
        private IContainer components;
        private StatusStrip statusStrip;
        private MenuStrip menuStrip;
        private ToolStripMenuItem mnuFile;
        private ToolStripMenuItem mnuExit;
        private ToolStripMenuItem mnuHelp;
        private ToolStrip toolStrip;
        private ToolStripButton butStart;
        private ToolStripButton butStop;
        private ToolStripButton butPause;
        private ToolStripStatusLabel lblStatus;
        private ToolStripStatusLabel lblSource;
        private NotifyIcon notifyIcon;
        private ToolStripButton butClear;
        private ToolStripStatusLabel lblPaused;
        private ToolStripStatusLabel lblInfoDestination;
        private ToolStripMenuItem mnuAbout;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuOptions;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mnuActions;
        private ToolStripMenuItem mnuStart;
        private ToolStripMenuItem mnuStop;
        private ToolStripMenuItem mnuPause;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem mnuClear;
        private ToolStripMenuItem mnuConnection;
        private ContextMenuStrip cmTrayIcon;
        private ToolStripMenuItem mnuTrayRestore;
        private ToolStripMenuItem mnuTrayExit;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton butInsertMarker;
        private ToolStripMenuItem mnuInsertMarker;
        private XPExplorerBar.TaskPane ExplorerBar;
        private XPExplorerBar.Expando expandDashboard;
        private XPExplorerBar.TaskItem tiInspector;
        private XPExplorerBar.TaskItem tiMessages;
        private XPExplorerBar.TaskItem tiStats;
        private XPExplorerBar.TaskItem tiTriggers;
        private Panel pnlMain;
        private ToolStripMenuItem mnuView;
        private ToolStripMenuItem mnuExplorerBar;
        private ToolStripMenuItem mnuTrayClear;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem mnuInspectors;
        private ToolStripMenuItem mnuStatistics;
        private ToolStripMenuItem mnuMessages;
        private ToolStripMenuItem mnuTriggers;
        private SplitContainer scMain;
        private ToolStripMenuItem mnuLoadSession;
        private ToolStripMenuItem mnuSaveSession;
        private ToolStripSeparator sepSession4;
        private ToolStripButton butLoadSession;
        private ToolStripButton butSaveSession;
        private ToolStripStatusLabel lblMemUsage;
        /// <summary>
        /// Runs every 10 seconds, but only while Options.ShowMemUsage is set; its tick handler
        /// switches it back on each time.
        /// </summary>
        private System.Windows.Forms.Timer timerMemUsage;
        private Daldevel.TcpSpy.Frames.FreTriggers FreTriggers;
        private Daldevel.TcpSpy.Frames.FreMessages FreMessages;
        private ToolStripSeparator sepButSession2;
        private ToolStripButton butRefresh;
        private XPExplorerBar.Expando expandInspectors;
        /// <summary>
        /// Its item texts ("Auto", "Manual", "Timer", "Max count") must match the strings compared
        /// in cbRefresh_SelectedIndexChanged and LoadOptions, or the refresh mode is not mapped.
        /// </summary>
        private ComboBox cbRefresh;
        private Label label3;
        private NumericUpDown nudRefreshTime;
        private Label label4;
        private CheckBox chkScrollToEnd;
        private ToolStripMenuItem mnuCheckForNewVersion;
        private ToolStripSeparator toolStripSeparator9;
        /// <summary>
        /// Tabs run parallel to Manager.Core.Sessions: LoadSession adds to both, and CurrentSession
        /// reads Sessions by the selected tab index.
        /// </summary>
        private TabControl tcInspectorSessions;
        private ToolStripMenuItem mnuCloseSession;
        private ToolStripSeparator sepSession2;
        private ToolStripMenuItem mnuSaveSessionAs;
        private ToolStripButton butCloseSession;
        private ToolStripMenuItem mnuRegisterVersion;
        private ToolStripMenuItem mnuSessionProperties;
        private ToolStripMenuItem mnuRefresh;
        private ToolStripSeparator toolStripSeparator7;
        private XPExplorerBar.TaskItem tiCompare;
        private Daldevel.TcpSpy.Frames.FreCompare FreCompare;
        private ToolStripMenuItem mnuCompare;
        private ToolStripStatusLabel imgStatus;
        private ToolStripMenuItem mnuNewSession;
        private ToolStripButton butNewSession;
        private ToolStripSeparator sepButSession1;
        private ToolStripSeparator sepSession3;
        private ToolStripMenuItem mnuMRU;
        private ToolStripMenuItem mnuCloseAll;
        private ToolStripSeparator sepSession1;
        private ToolStripButton butExecute;
        private XPExplorerBar.TaskItem tiLogFile;
        private Daldevel.TcpSpy.Frames.FreLogFile FreLogFile;
        private ToolStripMenuItem mnuLogFile;
        private ToolStripMenuItem mnuExecute;
        private ToolStripMenuItem mnuUpgrade;
        private ToolStripStatusLabel lblVersion;
        private ToolStripButton butConnections;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator mnuSepInspectorConnectionView;
        private ToolStripMenuItem mnuInspectorConnectionView;
        private ToolStripMenuItem mnuViewAllConnections;
        private ToolStripMenuItem mnuViewActiveConnections;
        private ToolStripMenuItem mnuViewAllRequests;
        private NumericUpDown nudRefreshMaxCount;
        private Label label1;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem mnuCloseAllOpenedConnection;
        /// <summary>
        /// Frames of the first tab ever added. LoadSession sets this, it is null until then, and
        /// the FreInspectors property returns it.
        /// </summary>
        private FreInspectors fFreInspectors;
        /// <summary>
        /// Statistics frame of that same first tab, set and exposed the same way as fFreInspectors.
        /// </summary>
        private FreStatistics fFreStatistics;

        /// <summary>
        /// Disposing the container also releases the tray icon, so it does not stay in the
        /// notification area after the form is gone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. Toolbar buttons share handlers with their menu items, the
        /// tray "Clear" item reuses mnuClear_Click, and the View items reuse the side-bar handlers.
        /// Start and Stop both get Ctrl+S here; SetControlStates later leaves it on only one of
        /// them. The refresh spinners accept 100 to 60000 ms and 10 to 1000 connections.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.imgStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSource = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblInfoDestination = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblMemUsage = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblPaused = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewSession = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCloseSession = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.sepSession1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSessionProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.sepSession2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuLoadSession = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveSession = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveSessionAs = new System.Windows.Forms.ToolStripMenuItem();
            this.sepSession3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMRU = new System.Windows.Forms.ToolStripMenuItem();
            this.sepSession4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuActions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExecute = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStart = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStop = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPause = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuClear = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInsertMarker = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCloseAllOpenedConnection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExplorerBar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuInspectors = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLogFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMessages = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTriggers = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCompare = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSepInspectorConnectionView = new System.Windows.Forms.ToolStripSeparator();
            this.mnuInspectorConnectionView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewAllConnections = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewActiveConnections = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewAllRequests = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRegisterVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUpgrade = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCheckForNewVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.butNewSession = new System.Windows.Forms.ToolStripButton();
            this.butCloseSession = new System.Windows.Forms.ToolStripButton();
            this.sepButSession1 = new System.Windows.Forms.ToolStripSeparator();
            this.butLoadSession = new System.Windows.Forms.ToolStripButton();
            this.butSaveSession = new System.Windows.Forms.ToolStripButton();
            this.sepButSession2 = new System.Windows.Forms.ToolStripSeparator();
            this.butConnections = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.butExecute = new System.Windows.Forms.ToolStripButton();
            this.butStart = new System.Windows.Forms.ToolStripButton();
            this.butStop = new System.Windows.Forms.ToolStripButton();
            this.butPause = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.butClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.butRefresh = new System.Windows.Forms.ToolStripButton();
            this.butInsertMarker = new System.Windows.Forms.ToolStripButton();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmTrayIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuTrayRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTrayClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuTrayExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ExplorerBar = new XPExplorerBar.TaskPane();
            this.expandDashboard = new XPExplorerBar.Expando();
            this.tiInspector = new XPExplorerBar.TaskItem();
            this.tiMessages = new XPExplorerBar.TaskItem();
            this.tiStats = new XPExplorerBar.TaskItem();
            this.tiTriggers = new XPExplorerBar.TaskItem();
            this.tiCompare = new XPExplorerBar.TaskItem();
            this.tiLogFile = new XPExplorerBar.TaskItem();
            this.expandInspectors = new XPExplorerBar.Expando();
            this.cbRefresh = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.nudRefreshTime = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.chkScrollToEnd = new System.Windows.Forms.CheckBox();
            this.nudRefreshMaxCount = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.FreLogFile = new Daldevel.TcpSpy.Frames.FreLogFile();
            this.FreCompare = new Daldevel.TcpSpy.Frames.FreCompare();
            this.FreMessages = new Daldevel.TcpSpy.Frames.FreMessages();
            this.FreTriggers = new Daldevel.TcpSpy.Frames.FreTriggers();
            this.tcInspectorSessions = new System.Windows.Forms.TabControl();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.timerMemUsage = new System.Windows.Forms.Timer(this.components);
            this.statusStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.cmTrayIcon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExplorerBar)).BeginInit();
            this.ExplorerBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expandDashboard)).BeginInit();
            this.expandDashboard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expandInspectors)).BeginInit();
            this.expandInspectors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRefreshTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRefreshMaxCount)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.AutoSize = false;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.imgStatus,
            this.lblStatus,
            this.lblSource,
            this.lblInfoDestination,
            this.lblMemUsage,
            this.lblPaused,
            this.lblVersion});
            this.statusStrip.Location = new System.Drawing.Point(0, 434);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(632, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip";
            // 
            // imgStatus
            // 
            this.imgStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.imgStatus.Image = global::Daldevel.TcpSpy.Properties.Resources.Stop;
            this.imgStatus.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.imgStatus.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.imgStatus.Name = "imgStatus";
            this.imgStatus.Size = new System.Drawing.Size(16, 17);
            this.imgStatus.Text = "Status";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = false;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(60, 17);
            this.lblStatus.Text = "StatusText";
            // 
            // lblSource
            // 
            this.lblSource.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(44, 17);
            this.lblSource.Text = "Source";
            this.lblSource.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInfoDestination
            // 
            this.lblInfoDestination.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.lblInfoDestination.Name = "lblInfoDestination";
            this.lblInfoDestination.Size = new System.Drawing.Size(65, 17);
            this.lblInfoDestination.Text = "Destination";
            this.lblInfoDestination.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMemUsage
            // 
            this.lblMemUsage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.lblMemUsage.Name = "lblMemUsage";
            this.lblMemUsage.Size = new System.Drawing.Size(40, 17);
            this.lblMemUsage.Text = "10 MB";
            // 
            // lblPaused
            // 
            this.lblPaused.AutoSize = true;
            this.lblPaused.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.lblPaused.Name = "lblPaused";
            this.lblPaused.Size = new System.Drawing.Size(46, 17);
            this.lblPaused.Text = "Paused";
            this.lblPaused.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblVersion
            // 
            this.lblVersion.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(346, 17);
            this.lblVersion.Spring = true;
            this.lblVersion.Text = "3.0.0.0";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuActions,
            this.mnuView,
            this.mnuHelp});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip.Size = new System.Drawing.Size(632, 24);
            this.menuStrip.TabIndex = 2;
            this.menuStrip.Text = "menuStrip";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewSession,
            this.mnuCloseSession,
            this.mnuCloseAll,
            this.sepSession1,
            this.mnuSessionProperties,
            this.sepSession2,
            this.mnuLoadSession,
            this.mnuSaveSession,
            this.mnuSaveSessionAs,
            this.sepSession3,
            this.mnuMRU,
            this.sepSession4,
            this.mnuConnection,
            this.mnuOptions,
            this.toolStripSeparator2,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(35, 20);
            this.mnuFile.Text = "File";
            // 
            // mnuNewSession
            // 
            this.mnuNewSession.Image = global::Daldevel.TcpSpy.Properties.Resources.New;
            this.mnuNewSession.Name = "mnuNewSession";
            this.mnuNewSession.Size = new System.Drawing.Size(185, 22);
            this.mnuNewSession.Text = "New session";
            this.mnuNewSession.Click += new System.EventHandler(this.mnuNewSession_Click);
            // 
            // mnuCloseSession
            // 
            this.mnuCloseSession.Image = global::Daldevel.TcpSpy.Properties.Resources.Close;
            this.mnuCloseSession.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuCloseSession.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuCloseSession.Name = "mnuCloseSession";
            this.mnuCloseSession.Size = new System.Drawing.Size(185, 22);
            this.mnuCloseSession.Text = "Close session";
            this.mnuCloseSession.Click += new System.EventHandler(this.mnuCloseSession_Click);
            // 
            // mnuCloseAll
            // 
            this.mnuCloseAll.Name = "mnuCloseAll";
            this.mnuCloseAll.Size = new System.Drawing.Size(185, 22);
            this.mnuCloseAll.Text = "Close all sessions";
            this.mnuCloseAll.Click += new System.EventHandler(this.mnuCloseAll_Click);
            // 
            // sepSession1
            // 
            this.sepSession1.Name = "sepSession1";
            this.sepSession1.Size = new System.Drawing.Size(182, 6);
            // 
            // mnuSessionProperties
            // 
            this.mnuSessionProperties.Name = "mnuSessionProperties";
            this.mnuSessionProperties.Size = new System.Drawing.Size(185, 22);
            this.mnuSessionProperties.Text = "Session properties...";
            this.mnuSessionProperties.Click += new System.EventHandler(this.mnuSessionProperties_Click);
            // 
            // sepSession2
            // 
            this.sepSession2.Name = "sepSession2";
            this.sepSession2.Size = new System.Drawing.Size(182, 6);
            // 
            // mnuLoadSession
            // 
            this.mnuLoadSession.Image = global::Daldevel.TcpSpy.Properties.Resources.Open;
            this.mnuLoadSession.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuLoadSession.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuLoadSession.Name = "mnuLoadSession";
            this.mnuLoadSession.Size = new System.Drawing.Size(185, 22);
            this.mnuLoadSession.Text = "Load session...";
            this.mnuLoadSession.Click += new System.EventHandler(this.mnuLoadSession_Click);
            // 
            // mnuSaveSession
            // 
            this.mnuSaveSession.Image = global::Daldevel.TcpSpy.Properties.Resources.Save;
            this.mnuSaveSession.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuSaveSession.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuSaveSession.Name = "mnuSaveSession";
            this.mnuSaveSession.Size = new System.Drawing.Size(185, 22);
            this.mnuSaveSession.Text = "Save session...";
            this.mnuSaveSession.Click += new System.EventHandler(this.mnuSaveSession_Click);
            // 
            // mnuSaveSessionAs
            // 
            this.mnuSaveSessionAs.Name = "mnuSaveSessionAs";
            this.mnuSaveSessionAs.Size = new System.Drawing.Size(185, 22);
            this.mnuSaveSessionAs.Text = "Save session as...";
            this.mnuSaveSessionAs.Click += new System.EventHandler(this.mnuSaveSessionAs_Click);
            // 
            // sepSession3
            // 
            this.sepSession3.Name = "sepSession3";
            this.sepSession3.Size = new System.Drawing.Size(182, 6);
            // 
            // mnuMRU
            // 
            this.mnuMRU.Name = "mnuMRU";
            this.mnuMRU.Size = new System.Drawing.Size(185, 22);
            this.mnuMRU.Text = "Recent sessions";
            // 
            // sepSession4
            // 
            this.sepSession4.Name = "sepSession4";
            this.sepSession4.Size = new System.Drawing.Size(182, 6);
            // 
            // mnuConnection
            // 
            this.mnuConnection.Image = global::Daldevel.TcpSpy.Properties.Resources.configuration;
            this.mnuConnection.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuConnection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuConnection.Name = "mnuConnection";
            this.mnuConnection.Size = new System.Drawing.Size(185, 22);
            this.mnuConnection.Text = "Connection...";
            this.mnuConnection.Click += new System.EventHandler(this.mnuConnection_Click);
            // 
            // mnuOptions
            // 
            this.mnuOptions.Image = global::Daldevel.TcpSpy.Properties.Resources.Options;
            this.mnuOptions.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuOptions.Name = "mnuOptions";
            this.mnuOptions.Size = new System.Drawing.Size(185, 22);
            this.mnuOptions.Text = "Options...";
            this.mnuOptions.Click += new System.EventHandler(this.mnuOptions_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(182, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(185, 22);
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuActions
            // 
            this.mnuActions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRefresh,
            this.toolStripSeparator7,
            this.mnuExecute,
            this.mnuStart,
            this.mnuStop,
            this.mnuPause,
            this.toolStripSeparator3,
            this.mnuClear,
            this.mnuInsertMarker,
            this.toolStripSeparator14,
            this.mnuCloseAllOpenedConnection});
            this.mnuActions.Name = "mnuActions";
            this.mnuActions.Size = new System.Drawing.Size(37, 20);
            this.mnuActions.Text = "Edit";
            // 
            // mnuRefresh
            // 
            this.mnuRefresh.Image = global::Daldevel.TcpSpy.Properties.Resources.Refresh;
            this.mnuRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuRefresh.Name = "mnuRefresh";
            this.mnuRefresh.Size = new System.Drawing.Size(223, 22);
            this.mnuRefresh.Text = "Refresh";
            this.mnuRefresh.Click += new System.EventHandler(this.mnuRefresh_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(220, 6);
            // 
            // mnuExecute
            // 
            this.mnuExecute.Image = global::Daldevel.TcpSpy.Properties.Resources.RunUrl;
            this.mnuExecute.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuExecute.Name = "mnuExecute";
            this.mnuExecute.Size = new System.Drawing.Size(223, 22);
            this.mnuExecute.Text = "Execute";
            this.mnuExecute.Click += new System.EventHandler(this.mnuExecute_Click);
            // 
            // mnuStart
            // 
            this.mnuStart.Image = global::Daldevel.TcpSpy.Properties.Resources.Run;
            this.mnuStart.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuStart.Name = "mnuStart";
            this.mnuStart.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnuStart.Size = new System.Drawing.Size(223, 22);
            this.mnuStart.Text = "Start";
            this.mnuStart.Click += new System.EventHandler(this.mnuStart_Click);
            // 
            // mnuStop
            // 
            this.mnuStop.Image = global::Daldevel.TcpSpy.Properties.Resources.Stop;
            this.mnuStop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuStop.Name = "mnuStop";
            this.mnuStop.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnuStop.Size = new System.Drawing.Size(223, 22);
            this.mnuStop.Text = "Stop";
            this.mnuStop.Click += new System.EventHandler(this.mnuStop_Click);
            // 
            // mnuPause
            // 
            this.mnuPause.Image = global::Daldevel.TcpSpy.Properties.Resources.Pause;
            this.mnuPause.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuPause.Name = "mnuPause";
            this.mnuPause.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.mnuPause.Size = new System.Drawing.Size(223, 22);
            this.mnuPause.Text = "Pause";
            this.mnuPause.Click += new System.EventHandler(this.mnuPause_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(220, 6);
            // 
            // mnuClear
            // 
            this.mnuClear.Image = global::Daldevel.TcpSpy.Properties.Resources.Clear;
            this.mnuClear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuClear.Name = "mnuClear";
            this.mnuClear.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.W)));
            this.mnuClear.Size = new System.Drawing.Size(223, 22);
            this.mnuClear.Text = "Clear";
            this.mnuClear.Click += new System.EventHandler(this.mnuClear_Click);
            // 
            // mnuInsertMarker
            // 
            this.mnuInsertMarker.Image = global::Daldevel.TcpSpy.Properties.Resources.InsertMarker;
            this.mnuInsertMarker.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuInsertMarker.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuInsertMarker.Name = "mnuInsertMarker";
            this.mnuInsertMarker.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.mnuInsertMarker.Size = new System.Drawing.Size(223, 22);
            this.mnuInsertMarker.Text = "Insert Marker";
            this.mnuInsertMarker.Click += new System.EventHandler(this.mnuInsertMarker_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(220, 6);
            // 
            // mnuCloseAllOpenedConnection
            // 
            this.mnuCloseAllOpenedConnection.Name = "mnuCloseAllOpenedConnection";
            this.mnuCloseAllOpenedConnection.Size = new System.Drawing.Size(223, 22);
            this.mnuCloseAllOpenedConnection.Text = "Close all opened connections";
            this.mnuCloseAllOpenedConnection.Click += new System.EventHandler(this.mnuCloseAllOpenedConnection_Click);
            // 
            // mnuView
            // 
            this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuExplorerBar,
            this.toolStripSeparator6,
            this.mnuInspectors,
            this.mnuLogFile,
            this.mnuStatistics,
            this.mnuMessages,
            this.mnuTriggers,
            this.mnuCompare,
            this.mnuSepInspectorConnectionView,
            this.mnuInspectorConnectionView});
            this.mnuView.Name = "mnuView";
            this.mnuView.Size = new System.Drawing.Size(41, 20);
            this.mnuView.Text = "View";
            // 
            // mnuExplorerBar
            // 
            this.mnuExplorerBar.Name = "mnuExplorerBar";
            this.mnuExplorerBar.Size = new System.Drawing.Size(171, 22);
            this.mnuExplorerBar.Text = "Explorer bar";
            this.mnuExplorerBar.Click += new System.EventHandler(this.mnuExplorerBar_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(168, 6);
            // 
            // mnuInspectors
            // 
            this.mnuInspectors.Image = global::Daldevel.TcpSpy.Properties.Resources.Inspector;
            this.mnuInspectors.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuInspectors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuInspectors.Name = "mnuInspectors";
            this.mnuInspectors.Size = new System.Drawing.Size(171, 22);
            this.mnuInspectors.Text = "Inspectors";
            this.mnuInspectors.Click += new System.EventHandler(this.tiInspector_Click);
            // 
            // mnuLogFile
            // 
            this.mnuLogFile.Image = global::Daldevel.TcpSpy.Properties.Resources.LogFile;
            this.mnuLogFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuLogFile.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.mnuLogFile.Name = "mnuLogFile";
            this.mnuLogFile.Size = new System.Drawing.Size(171, 22);
            this.mnuLogFile.Text = "Log file";
            this.mnuLogFile.Click += new System.EventHandler(this.tiLogFile_Click);
            // 
            // mnuStatistics
            // 
            this.mnuStatistics.Image = global::Daldevel.TcpSpy.Properties.Resources.Stats;
            this.mnuStatistics.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuStatistics.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuStatistics.Name = "mnuStatistics";
            this.mnuStatistics.Size = new System.Drawing.Size(171, 22);
            this.mnuStatistics.Text = "Statistics";
            this.mnuStatistics.Click += new System.EventHandler(this.tiStats_Click);
            // 
            // mnuMessages
            // 
            this.mnuMessages.Image = global::Daldevel.TcpSpy.Properties.Resources.Messages;
            this.mnuMessages.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuMessages.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuMessages.Name = "mnuMessages";
            this.mnuMessages.Size = new System.Drawing.Size(171, 22);
            this.mnuMessages.Text = "Messages";
            this.mnuMessages.Click += new System.EventHandler(this.tiMessages_Click);
            // 
            // mnuTriggers
            // 
            this.mnuTriggers.Image = global::Daldevel.TcpSpy.Properties.Resources.Triggers;
            this.mnuTriggers.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuTriggers.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuTriggers.Name = "mnuTriggers";
            this.mnuTriggers.Size = new System.Drawing.Size(171, 22);
            this.mnuTriggers.Text = "Triggers";
            this.mnuTriggers.Click += new System.EventHandler(this.tiTriggers_Click);
            // 
            // mnuCompare
            // 
            this.mnuCompare.Image = global::Daldevel.TcpSpy.Properties.Resources.Compare;
            this.mnuCompare.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuCompare.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuCompare.Name = "mnuCompare";
            this.mnuCompare.Size = new System.Drawing.Size(171, 22);
            this.mnuCompare.Text = "Compare sessions";
            this.mnuCompare.Click += new System.EventHandler(this.tiCompare_Click);
            // 
            // mnuSepInspectorConnectionView
            // 
            this.mnuSepInspectorConnectionView.Name = "mnuSepInspectorConnectionView";
            this.mnuSepInspectorConnectionView.Size = new System.Drawing.Size(168, 6);
            // 
            // mnuInspectorConnectionView
            // 
            this.mnuInspectorConnectionView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewAllConnections,
            this.mnuViewActiveConnections,
            this.mnuViewAllRequests});
            this.mnuInspectorConnectionView.Name = "mnuInspectorConnectionView";
            this.mnuInspectorConnectionView.Size = new System.Drawing.Size(171, 22);
            this.mnuInspectorConnectionView.Text = "Connection view";
            // 
            // mnuViewAllConnections
            // 
            this.mnuViewAllConnections.Name = "mnuViewAllConnections";
            this.mnuViewAllConnections.Size = new System.Drawing.Size(175, 22);
            this.mnuViewAllConnections.Text = "All connections";
            this.mnuViewAllConnections.Click += new System.EventHandler(this.mnuViewAllConnections_Click);
            // 
            // mnuViewActiveConnections
            // 
            this.mnuViewActiveConnections.Name = "mnuViewActiveConnections";
            this.mnuViewActiveConnections.Size = new System.Drawing.Size(175, 22);
            this.mnuViewActiveConnections.Text = "Active connections";
            this.mnuViewActiveConnections.Click += new System.EventHandler(this.mnuViewActiveConnections_Click);
            // 
            // mnuViewAllRequests
            // 
            this.mnuViewAllRequests.Name = "mnuViewAllRequests";
            this.mnuViewAllRequests.Size = new System.Drawing.Size(175, 22);
            this.mnuViewAllRequests.Text = "All requests";
            this.mnuViewAllRequests.Click += new System.EventHandler(this.mnuViewAllRequests_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRegisterVersion,
            this.mnuUpgrade,
            this.mnuCheckForNewVersion,
            this.toolStripSeparator9,
            this.mnuAbout});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(40, 20);
            this.mnuHelp.Text = "Help";
            // 
            // mnuRegisterVersion
            // 
            this.mnuRegisterVersion.Name = "mnuRegisterVersion";
            this.mnuRegisterVersion.Size = new System.Drawing.Size(247, 22);
            this.mnuRegisterVersion.Text = "Register version...";
            this.mnuRegisterVersion.Click += new System.EventHandler(this.mnuRegisterVersion_Click);
            // 
            // mnuUpgrade
            // 
            this.mnuUpgrade.Name = "mnuUpgrade";
            this.mnuUpgrade.Size = new System.Drawing.Size(247, 22);
            this.mnuUpgrade.Text = "Upgrade to Professional Edition...";
            this.mnuUpgrade.Click += new System.EventHandler(this.mnuUpgrade_Click);
            // 
            // mnuCheckForNewVersion
            // 
            this.mnuCheckForNewVersion.Name = "mnuCheckForNewVersion";
            this.mnuCheckForNewVersion.Size = new System.Drawing.Size(247, 22);
            this.mnuCheckForNewVersion.Text = "Check for new version...";
            this.mnuCheckForNewVersion.Click += new System.EventHandler(this.mnuCheckForNewVersion_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(244, 6);
            // 
            // mnuAbout
            // 
            this.mnuAbout.Image = global::Daldevel.TcpSpy.Properties.Resources.Help;
            this.mnuAbout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mnuAbout.Name = "mnuAbout";
            this.mnuAbout.Size = new System.Drawing.Size(247, 22);
            this.mnuAbout.Text = "About...";
            this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.butNewSession,
            this.butCloseSession,
            this.sepButSession1,
            this.butLoadSession,
            this.butSaveSession,
            this.sepButSession2,
            this.butConnections,
            this.toolStripSeparator12,
            this.butExecute,
            this.butStart,
            this.butStop,
            this.butPause,
            this.toolStripSeparator4,
            this.butClear,
            this.toolStripSeparator1,
            this.butRefresh,
            this.butInsertMarker});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(632, 25);
            this.toolStrip.TabIndex = 3;
            this.toolStrip.Text = "toolStrip";
            // 
            // butNewSession
            // 
            this.butNewSession.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butNewSession.Image = global::Daldevel.TcpSpy.Properties.Resources.New;
            this.butNewSession.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butNewSession.Name = "butNewSession";
            this.butNewSession.Size = new System.Drawing.Size(23, 22);
            this.butNewSession.Text = "New session";
            this.butNewSession.Click += new System.EventHandler(this.mnuNewSession_Click);
            // 
            // butCloseSession
            // 
            this.butCloseSession.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butCloseSession.Image = global::Daldevel.TcpSpy.Properties.Resources.Close;
            this.butCloseSession.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.butCloseSession.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butCloseSession.Name = "butCloseSession";
            this.butCloseSession.Size = new System.Drawing.Size(23, 22);
            this.butCloseSession.Text = "Close session";
            this.butCloseSession.Click += new System.EventHandler(this.mnuCloseSession_Click);
            // 
            // sepButSession1
            // 
            this.sepButSession1.Name = "sepButSession1";
            this.sepButSession1.Size = new System.Drawing.Size(6, 25);
            // 
            // butLoadSession
            // 
            this.butLoadSession.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butLoadSession.Image = global::Daldevel.TcpSpy.Properties.Resources.Open;
            this.butLoadSession.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butLoadSession.Name = "butLoadSession";
            this.butLoadSession.Size = new System.Drawing.Size(23, 22);
            this.butLoadSession.Text = "Open session...";
            this.butLoadSession.Click += new System.EventHandler(this.mnuLoadSession_Click);
            // 
            // butSaveSession
            // 
            this.butSaveSession.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butSaveSession.Image = global::Daldevel.TcpSpy.Properties.Resources.Save;
            this.butSaveSession.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butSaveSession.Name = "butSaveSession";
            this.butSaveSession.Size = new System.Drawing.Size(23, 22);
            this.butSaveSession.Text = "Save session...";
            this.butSaveSession.Click += new System.EventHandler(this.mnuSaveSession_Click);
            // 
            // sepButSession2
            // 
            this.sepButSession2.Name = "sepButSession2";
            this.sepButSession2.Size = new System.Drawing.Size(6, 25);
            // 
            // butConnections
            // 
            this.butConnections.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.butConnections.Image = global::Daldevel.TcpSpy.Properties.Resources.configuration;
            this.butConnections.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butConnections.Name = "butConnections";
            this.butConnections.Size = new System.Drawing.Size(23, 22);
            this.butConnections.Text = "Connections...";
            this.butConnections.Click += new System.EventHandler(this.mnuConnection_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
            // 
            // butExecute
            // 
            this.butExecute.Image = global::Daldevel.TcpSpy.Properties.Resources.RunUrl;
            this.butExecute.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butExecute.Name = "butExecute";
            this.butExecute.Size = new System.Drawing.Size(66, 22);
            this.butExecute.Text = "Execute";
            this.butExecute.Click += new System.EventHandler(this.mnuExecute_Click);
            // 
            // butStart
            // 
            this.butStart.Image = global::Daldevel.TcpSpy.Properties.Resources.Run;
            this.butStart.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.butStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butStart.Name = "butStart";
            this.butStart.Size = new System.Drawing.Size(51, 22);
            this.butStart.Text = "Start";
            this.butStart.Click += new System.EventHandler(this.mnuStart_Click);
            // 
            // butStop
            // 
            this.butStop.Image = global::Daldevel.TcpSpy.Properties.Resources.Stop;
            this.butStop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.butStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butStop.Name = "butStop";
            this.butStop.Size = new System.Drawing.Size(49, 22);
            this.butStop.Text = "Stop";
            this.butStop.Click += new System.EventHandler(this.mnuStop_Click);
            // 
            // butPause
            // 
            this.butPause.Image = global::Daldevel.TcpSpy.Properties.Resources.Pause;
            this.butPause.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.butPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butPause.Name = "butPause";
            this.butPause.Size = new System.Drawing.Size(56, 22);
            this.butPause.Text = "Pause";
            this.butPause.Click += new System.EventHandler(this.mnuPause_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // butClear
            // 
            this.butClear.Image = global::Daldevel.TcpSpy.Properties.Resources.Clear;
            this.butClear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.butClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butClear.Name = "butClear";
            this.butClear.Size = new System.Drawing.Size(52, 22);
            this.butClear.Text = "Clear";
            this.butClear.Click += new System.EventHandler(this.mnuClear_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // butRefresh
            // 
            this.butRefresh.Image = global::Daldevel.TcpSpy.Properties.Resources.Refresh;
            this.butRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butRefresh.Name = "butRefresh";
            this.butRefresh.Size = new System.Drawing.Size(65, 22);
            this.butRefresh.Text = "Refresh";
            this.butRefresh.Click += new System.EventHandler(this.mnuRefresh_Click);
            // 
            // butInsertMarker
            // 
            this.butInsertMarker.Image = global::Daldevel.TcpSpy.Properties.Resources.InsertMarker;
            this.butInsertMarker.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butInsertMarker.Name = "butInsertMarker";
            this.butInsertMarker.Size = new System.Drawing.Size(92, 22);
            this.butInsertMarker.Text = "Insert marker";
            this.butInsertMarker.Click += new System.EventHandler(this.mnuInsertMarker_Click);
            // 
            // notifyIcon
            // 
            this.notifyIcon.BalloonTipText = "TCP Spy .NET";
            this.notifyIcon.ContextMenuStrip = this.cmTrayIcon;
            this.notifyIcon.Text = "TCP Spy .NET";
            this.notifyIcon.DoubleClick += new System.EventHandler(this.notifyIcon_DoubleClick);
            // 
            // cmTrayIcon
            // 
            this.cmTrayIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTrayRestore,
            this.mnuTrayClear,
            this.toolStripSeparator5,
            this.mnuTrayExit});
            this.cmTrayIcon.Name = "cmTrayIcon";
            this.cmTrayIcon.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmTrayIcon.Size = new System.Drawing.Size(124, 76);
            // 
            // mnuTrayRestore
            // 
            this.mnuTrayRestore.Name = "mnuTrayRestore";
            this.mnuTrayRestore.Size = new System.Drawing.Size(123, 22);
            this.mnuTrayRestore.Text = "Restore";
            this.mnuTrayRestore.Click += new System.EventHandler(this.mnuTrayRestore_Click);
            // 
            // mnuTrayClear
            // 
            this.mnuTrayClear.Name = "mnuTrayClear";
            this.mnuTrayClear.Size = new System.Drawing.Size(123, 22);
            this.mnuTrayClear.Text = "Clear";
            this.mnuTrayClear.Click += new System.EventHandler(this.mnuClear_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(120, 6);
            // 
            // mnuTrayExit
            // 
            this.mnuTrayExit.Name = "mnuTrayExit";
            this.mnuTrayExit.Size = new System.Drawing.Size(123, 22);
            this.mnuTrayExit.Text = "Exit";
            this.mnuTrayExit.Click += new System.EventHandler(this.mnuTrayExit_Click);
            // 
            // ExplorerBar
            // 
            this.ExplorerBar.AutoScroll = true;
            this.ExplorerBar.AutoScrollMargin = new System.Drawing.Size(12, 12);
            this.ExplorerBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExplorerBar.Expandos.AddRange(new XPExplorerBar.Expando[] {
            this.expandDashboard,
            this.expandInspectors});
            this.ExplorerBar.Location = new System.Drawing.Point(0, 0);
            this.ExplorerBar.Name = "ExplorerBar";
            this.ExplorerBar.Size = new System.Drawing.Size(155, 385);
            this.ExplorerBar.TabIndex = 4;
            this.ExplorerBar.Text = "taskPane1";
            // 
            // expandDashboard
            // 
            this.expandDashboard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expandDashboard.Animate = true;
            this.expandDashboard.ExpandedHeight = 145;
            this.expandDashboard.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.expandDashboard.Items.AddRange(new System.Windows.Forms.Control[] {
            this.tiInspector,
            this.tiMessages,
            this.tiStats,
            this.tiTriggers,
            this.tiCompare,
            this.tiLogFile});
            this.expandDashboard.Location = new System.Drawing.Point(12, 12);
            this.expandDashboard.Name = "expandDashboard";
            this.expandDashboard.Size = new System.Drawing.Size(131, 145);
            this.expandDashboard.SpecialGroup = true;
            this.expandDashboard.TabIndex = 0;
            this.expandDashboard.Text = "Dashboard";
            // 
            // tiInspector
            // 
            this.tiInspector.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tiInspector.BackColor = System.Drawing.Color.Transparent;
            this.tiInspector.Image = null;
            this.tiInspector.Location = new System.Drawing.Point(8, 34);
            this.tiInspector.Name = "tiInspector";
            this.tiInspector.Size = new System.Drawing.Size(113, 15);
            this.tiInspector.TabIndex = 0;
            this.tiInspector.Text = "Inspectors";
            this.tiInspector.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tiInspector.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tiInspector.UseVisualStyleBackColor = false;
            this.tiInspector.Click += new System.EventHandler(this.tiInspector_Click);
            // 
            // tiMessages
            // 
            this.tiMessages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tiMessages.BackColor = System.Drawing.Color.Transparent;
            this.tiMessages.Image = null;
            this.tiMessages.Location = new System.Drawing.Point(8, 85);
            this.tiMessages.Name = "tiMessages";
            this.tiMessages.Size = new System.Drawing.Size(113, 16);
            this.tiMessages.TabIndex = 1;
            this.tiMessages.Text = "Messages";
            this.tiMessages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tiMessages.UseVisualStyleBackColor = false;
            this.tiMessages.Click += new System.EventHandler(this.tiMessages_Click);
            // 
            // tiStats
            // 
            this.tiStats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tiStats.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tiStats.BackColor = System.Drawing.Color.Transparent;
            this.tiStats.Image = null;
            this.tiStats.Location = new System.Drawing.Point(8, 68);
            this.tiStats.Name = "tiStats";
            this.tiStats.Size = new System.Drawing.Size(118, 15);
            this.tiStats.TabIndex = 2;
            this.tiStats.Text = "Statistics";
            this.tiStats.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tiStats.UseVisualStyleBackColor = false;
            this.tiStats.Click += new System.EventHandler(this.tiStats_Click);
            // 
            // tiTriggers
            // 
            this.tiTriggers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tiTriggers.BackColor = System.Drawing.Color.Transparent;
            this.tiTriggers.Image = null;
            this.tiTriggers.Location = new System.Drawing.Point(8, 103);
            this.tiTriggers.Name = "tiTriggers";
            this.tiTriggers.Size = new System.Drawing.Size(113, 16);
            this.tiTriggers.TabIndex = 3;
            this.tiTriggers.Text = "Triggers";
            this.tiTriggers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tiTriggers.UseVisualStyleBackColor = false;
            this.tiTriggers.Click += new System.EventHandler(this.tiTriggers_Click);
            // 
            // tiCompare
            // 
            this.tiCompare.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tiCompare.BackColor = System.Drawing.Color.Transparent;
            this.tiCompare.Image = null;
            this.tiCompare.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tiCompare.Location = new System.Drawing.Point(8, 121);
            this.tiCompare.Name = "tiCompare";
            this.tiCompare.Size = new System.Drawing.Size(113, 16);
            this.tiCompare.TabIndex = 4;
            this.tiCompare.Text = "Compare";
            this.tiCompare.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tiCompare.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.tiCompare.UseVisualStyleBackColor = false;
            this.tiCompare.Click += new System.EventHandler(this.tiCompare_Click);
            // 
            // tiLogFile
            // 
            this.tiLogFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tiLogFile.BackColor = System.Drawing.Color.Transparent;
            this.tiLogFile.Image = null;
            this.tiLogFile.Location = new System.Drawing.Point(9, 51);
            this.tiLogFile.Name = "tiLogFile";
            this.tiLogFile.Size = new System.Drawing.Size(113, 15);
            this.tiLogFile.TabIndex = 5;
            this.tiLogFile.Text = "Log file";
            this.tiLogFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tiLogFile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tiLogFile.UseVisualStyleBackColor = false;
            this.tiLogFile.Click += new System.EventHandler(this.tiLogFile_Click);
            // 
            // expandInspectors
            // 
            this.expandInspectors.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expandInspectors.Animate = true;
            this.expandInspectors.ExpandedHeight = 150;
            this.expandInspectors.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.expandInspectors.Items.AddRange(new System.Windows.Forms.Control[] {
            this.cbRefresh,
            this.label3,
            this.nudRefreshTime,
            this.label4,
            this.chkScrollToEnd,
            this.nudRefreshMaxCount,
            this.label1});
            this.expandInspectors.Location = new System.Drawing.Point(12, 169);
            this.expandInspectors.Name = "expandInspectors";
            this.expandInspectors.Size = new System.Drawing.Size(131, 150);
            this.expandInspectors.TabIndex = 2;
            this.expandInspectors.Text = "Inspectors";
            // 
            // cbRefresh
            // 
            this.cbRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbRefresh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRefresh.DropDownWidth = 120;
            this.cbRefresh.FormattingEnabled = true;
            this.cbRefresh.Items.AddRange(new object[] {
            "Auto",
            "Manual",
            "Timer",
            "Max count"});
            this.cbRefresh.Location = new System.Drawing.Point(49, 32);
            this.cbRefresh.Name = "cbRefresh";
            this.cbRefresh.Size = new System.Drawing.Size(79, 21);
            this.cbRefresh.TabIndex = 7;
            this.cbRefresh.SelectedIndexChanged += new System.EventHandler(this.cbRefresh_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(5, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 21);
            this.label3.TabIndex = 8;
            this.label3.Text = "Refresh";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudRefreshTime
            // 
            this.nudRefreshTime.Location = new System.Drawing.Point(6, 58);
            this.nudRefreshTime.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            this.nudRefreshTime.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudRefreshTime.Name = "nudRefreshTime";
            this.nudRefreshTime.Size = new System.Drawing.Size(53, 21);
            this.nudRefreshTime.TabIndex = 9;
            this.nudRefreshTime.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nudRefreshTime.ValueChanged += new System.EventHandler(this.NudRefreshTime_ValueChanged);
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(62, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(21, 21);
            this.label4.TabIndex = 10;
            this.label4.Text = "ms";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkScrollToEnd
            // 
            this.chkScrollToEnd.AutoSize = true;
            this.chkScrollToEnd.ForeColor = System.Drawing.Color.Blue;
            this.chkScrollToEnd.Location = new System.Drawing.Point(8, 129);
            this.chkScrollToEnd.Name = "chkScrollToEnd";
            this.chkScrollToEnd.Size = new System.Drawing.Size(97, 17);
            this.chkScrollToEnd.TabIndex = 11;
            this.chkScrollToEnd.Text = "Auto scroll end";
            this.chkScrollToEnd.UseVisualStyleBackColor = true;
            this.chkScrollToEnd.CheckedChanged += new System.EventHandler(this.chkScrollToEnd_CheckedChanged);
            // 
            // nudRefreshMaxCount
            // 
            this.nudRefreshMaxCount.Location = new System.Drawing.Point(6, 88);
            this.nudRefreshMaxCount.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudRefreshMaxCount.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudRefreshMaxCount.Name = "nudRefreshMaxCount";
            this.nudRefreshMaxCount.Size = new System.Drawing.Size(53, 21);
            this.nudRefreshMaxCount.TabIndex = 12;
            this.nudRefreshMaxCount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudRefreshMaxCount.ValueChanged += new System.EventHandler(this.nudRefreshMaxCount_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(59, 93);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Conn. / Req.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMain.Controls.Add(this.FreLogFile);
            this.pnlMain.Controls.Add(this.FreCompare);
            this.pnlMain.Controls.Add(this.FreMessages);
            this.pnlMain.Controls.Add(this.FreTriggers);
            this.pnlMain.Controls.Add(this.tcInspectorSessions);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Padding = new System.Windows.Forms.Padding(4);
            this.pnlMain.Size = new System.Drawing.Size(473, 385);
            this.pnlMain.TabIndex = 5;
            // 
            // FreLogFile
            // 
            this.FreLogFile.Location = new System.Drawing.Point(292, 46);
            this.FreLogFile.Name = "FreLogFile";
            this.FreLogFile.Size = new System.Drawing.Size(484, 252);
            this.FreLogFile.TabIndex = 8;
            // 
            // FreCompare
            // 
            this.FreCompare.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreCompare.Location = new System.Drawing.Point(27, 144);
            this.FreCompare.Name = "FreCompare";
            this.FreCompare.Size = new System.Drawing.Size(200, 185);
            this.FreCompare.TabIndex = 7;
            // 
            // FreMessages
            // 
            this.FreMessages.Location = new System.Drawing.Point(264, 84);
            this.FreMessages.Name = "FreMessages";
            this.FreMessages.Size = new System.Drawing.Size(150, 150);
            this.FreMessages.TabIndex = 3;
            this.FreMessages.Visible = false;
            // 
            // FreTriggers
            // 
            this.FreTriggers.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreTriggers.Location = new System.Drawing.Point(60, 170);
            this.FreTriggers.Name = "FreTriggers";
            this.FreTriggers.Size = new System.Drawing.Size(405, 227);
            this.FreTriggers.TabIndex = 2;
            this.FreTriggers.Visible = false;
            // 
            // tcInspectorSessions
            // 
            this.tcInspectorSessions.Location = new System.Drawing.Point(4, 4);
            this.tcInspectorSessions.Name = "tcInspectorSessions";
            this.tcInspectorSessions.SelectedIndex = 0;
            this.tcInspectorSessions.Size = new System.Drawing.Size(223, 128);
            this.tcInspectorSessions.TabIndex = 6;
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.scMain.Location = new System.Drawing.Point(0, 49);
            this.scMain.Name = "scMain";
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.ExplorerBar);
            this.scMain.Panel1MinSize = 155;
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.pnlMain);
            this.scMain.Size = new System.Drawing.Size(632, 385);
            this.scMain.SplitterDistance = 155;
            this.scMain.TabIndex = 10;
            // 
            // timerMemUsage
            // 
            this.timerMemUsage.Interval = 10000;
            this.timerMemUsage.Tick += new System.EventHandler(this.timerMemUsage_Tick);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(632, 456);
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.statusStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
            this.Resize += new System.EventHandler(this.FrmMain_Resize);
            this.Shown += new System.EventHandler(this.FrmMain_Shown);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.cmTrayIcon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ExplorerBar)).EndInit();
            this.ExplorerBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.expandDashboard)).EndInit();
            this.expandDashboard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.expandInspectors)).EndInit();
            this.expandInspectors.ResumeLayout(false);
            this.expandInspectors.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRefreshTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRefreshMaxCount)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Text that matches none of the four labels leaves RefreshMode unchanged. SetControlStates
        /// then enables only the spinner that fits the new mode: the interval for Timer, the count
        /// for Max count.
        /// </summary>
        private void cbRefresh_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbRefresh.Text == "Auto")
                Manager.Core.Options.RefreshMode = RefreshMode.Auto;
            else
                if (cbRefresh.Text == "Manual")
                    Manager.Core.Options.RefreshMode = RefreshMode.Manual;
                else
                    if (cbRefresh.Text == "Timer")
                        Manager.Core.Options.RefreshMode = RefreshMode.Timer;
                    else
                        if (cbRefresh.Text == "Max count")
                            Manager.Core.Options.RefreshMode = RefreshMode.Count;

            SetControlStates();
        }

        /// <summary>
        /// Returns true only when the user accepted and the update was downloaded, unpacked and
        /// started. FrmMain_Shown uses that result to skip the connection dialog. With aSilent
        /// false, "up to date" is reported in a message box and errors are rethrown to the caller.
        /// </summary>
        private static bool CheckForUpdate(bool aSilent)
        {
            Version updateAvailable = null;

            // In silent mode a failure while checking leaves updateAvailable null, so it is handled
            // the same as "no update". Asked for, the failure goes on to the error handler.
            try
            {
                using (new WaitCursor())
                {
                    updateAvailable = Manager.UpdateManager.CheckForUpdate();
                }
            }
            catch
            {
                if (!aSilent)
                    throw;
            }

            if (updateAvailable == null)
            {
                if (!aSilent)
                    MessageBox.Show("Your current version is up to date!", "TCP Spy .Net", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return false;
            }

            // Any answer but Yes leaves the application as it is and returns false.
            if (MessageBox.Show(String.Format("A new version ({0}) is available, do you want to \r\ndownload and install the new version?", updateAvailable.ToString()), "TCP Spy .Net", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                using (new WaitCursor())
                {
                    Manager.UpdateManager.DownloadUpdate();
                    Manager.UpdateManager.UnzipUpdate();
                    // Options are written to disk before StartUpdate runs.
                    Manager.Core.SaveOptions();
                    Manager.UpdateManager.StartUpdate();

                    return true;
                }
            }

            return false;
        }

        private void chkScrollToEnd_CheckedChanged(object sender, EventArgs e)
        {
            Manager.Core.Options.ScrollToEnd = chkScrollToEnd.Checked;
        }

        /// <summary>
        /// The monitoring session is never closed; the method returns false for it. A modified
        /// session goes through SaveSession first, which may open the save dialog: cancelled, the
        /// session stays open and the method returns false.
        /// </summary>
        private Boolean CloseSession(ProfileSession aProfileSession)
        {
            // A session that isn't the monitoring session but was never given a tab still goes
            // through Manager.Core.CloseSession. The tab search then finds nothing, and the method
            // returns true.
            if (aProfileSession == Manager.Core.MonitoringSession)
                return false;

            if (aProfileSession.Modified && !SaveSession(aProfileSession))
                return false;

            Manager.Core.CloseSession(aProfileSession);

            TabPage tab = null;

            // Tabs are matched by the session stored in their Tag, not by position.
            for (int i = 0; i < tcInspectorSessions.TabPages.Count; i++)
            {
                if (tcInspectorSessions.TabPages[i].Tag == aProfileSession)
                {
                    tab = tcInspectorSessions.TabPages[i];
                    break;
                }
            }

            if (tab != null)
            {
                tcInspectorSessions.TabPages.Remove(tab);
                // Its frames are no longer refreshed, and no longer hold the session's data.
                foreach (Control control in tab.Controls)
                {
                    // Each control is passed to both lists; the cast gives null for the type it
                    // isn't.
                    Manager.Core.SessionInspectors.Remove(control as FreInspectors);
                    Manager.Core.SessionStatistics.Remove(control as FreStatistics);
                }
                tab.Dispose();
            }

            return true;
        }

        /// <summary>
        /// The static ConnectionManager events are unhooked first, so no Invoke targets the closing
        /// form. Closing all sessions can prompt to save modified ones, and the options are saved
        /// last.
        /// </summary>
        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            ConnectionManager.LogMessage -= InvokeLogMessage;
            ConnectionManager.ConnectionClosed -= InvokeConnectionClosed;
            ConnectionManager.ConnectionOpened -= InvokeLogConnectionOpenned;
            ConnectionManager.ConnectionStatusChanged -= InvokeLogConnectionStatusChanged;
            ConnectionManager.UnableToConnect -= InvokeUnableToConnect;

            mnuCloseAll.PerformClick();
            SaveOptions();
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // The events are static, so these subscriptions outlive the form unless
            // FrmMain_FormClosed removes them.
            ConnectionManager.LogMessage += new EventHandler<WriteMessageEventArgs>(InvokeLogMessage);
            ConnectionManager.ConnectionClosed += new EventHandler<ConnectionStatusEventArgs>(InvokeConnectionClosed);
            ConnectionManager.ConnectionOpened += new EventHandler<ConnectionStatusEventArgs>(InvokeLogConnectionOpenned);
            ConnectionManager.ConnectionStatusChanged += new EventHandler<ConnectionStatusEventArgs>(InvokeLogConnectionStatusChanged);
            ConnectionManager.UnableToConnect += new EventHandler<WriteMessageEventArgs>(InvokeUnableToConnect);

            // The order matters. Options come first. The memory tick fills the label and starts
            // the timer. The first LoadSession creates the tab whose frames become FreInspectors
            // and FreStatistics. SetMonitorName then names the monitoring session.
            LoadOptions();
            timerMemUsage_Tick(null, null);
            LoadSession(new ProfileSession(""));
            SetMonitorName();

            // Without Pro, three task items are removed and the gap is closed. Items sit at tops
            // 34 (Inspector), 51 (Log file), 68 (Stats), 85 (Messages), 103 (Triggers) and 121
            // (Compare). Messages moves up to 68, and the panel height drops from 145 to 105.
            if (!Manager.Core.IsProEdition)
            {
                tiMessages.Top = tiStats.Top;
                expandDashboard.Controls.Remove(tiTriggers);
                expandDashboard.Controls.Remove(tiCompare);
                expandDashboard.Controls.Remove(tiStats);
                expandDashboard.ExpandedHeight -= 40;
            }

            lblVersion.Text = Application.ProductVersion;
            SetControlStates();
        }

        private void InvokeUnableToConnect(object sender, WriteMessageEventArgs e)
        {
            MessageBox.Show(e.Message, "TCP Spy .Net", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Pro only: minimizing shows the tray icon and hides the taskbar button. Setting
        /// WindowState to Normal from the tray raises Resize again, which reverses both.
        /// </summary>
        private void FrmMain_Resize(object sender, EventArgs e)
        {
            if (Manager.Core.IsProEdition)
            {
                notifyIcon.Visible = (WindowState == FormWindowState.Minimized);
                this.ShowInTaskbar = !notifyIcon.Visible;
            }
        }

        private void FrmMain_Shown(object sender, EventArgs e)
        {
            if (Manager.Core.IsProEdition)
            {
                // Registration is checked again after RegisterVersion, because that call can
                // change the registration state.
                Manager.Core.CheckRegistration();

                if (!Manager.Core.IsTrial && !Manager.Core.IsRegistered)
                {
                    // The "Invalid key" warning appears only when both a name and a serial are
                    // stored, meaning a saved key was rejected. With no key stored, the
                    // registration dialog opens directly.
                    if (!string.IsNullOrEmpty(Manager.Core.Options.RegistrationName) && !string.IsNullOrEmpty(Manager.Core.Options.RegistrationSerial))
                        MessageBox.Show("Invalid key !", "TCP Spy .Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    Manager.Core.RegisterVersion(true);
                }

                Manager.Core.CheckRegistration();

                if (Manager.Core.IsTrial && Manager.Core.IsTrialExpired)
                {
                    MessageBox.Show("Trial period has expired !", "TCP Spy .Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Exit is requested, but the code below still runs during this event.
                    Application.Exit();
                }
            }

            if (Manager.Core.Options.CheckForUpdateAtStartup)
            {
                try
                {
                    // A started update returns early, so the connection dialog is not opened.
                    if (CheckForUpdate(true))
                        return;
                }
                catch (Exception exception)
                {
                    // Under Mono an error in Shown does not reach Application.ThreadException.
                    Application.OnThreadException(exception);
                }
            }

            // Goes through the menu item, so the connection dialog and its start logic run exactly
            // as when the user picks the menu.
            mnuConnection.PerformClick();
        }

        private void InvokeConnectionClosed(object sender, ConnectionStatusEventArgs e)
        {
            // The lock lets only one of the three connection handlers hand its event to the UI
            // thread at a time. Invoke blocks the network thread until the UI-side handler
            // returns. InvokeLogMessage does not take the lock.
            lock (typeof(FrmMain))
            {
                Invoke(new EventHandler<ConnectionStatusEventArgs>(LogConnectionClosed), sender, e);
            }
        }

        private void InvokeLogConnectionOpenned(object sender, ConnectionStatusEventArgs e)
        {
            lock (typeof(FrmMain))
            {
                Invoke(new EventHandler<ConnectionStatusEventArgs>(LogConnectionOpenned), sender, e);
            }
        }

        private void InvokeLogConnectionStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            lock (typeof(FrmMain))
            {
                Invoke(new EventHandler<ConnectionStatusEventArgs>(LogConnectionStatusChanged), sender, e);
            }
        }

        private void InvokeLogMessage(object sender, WriteMessageEventArgs e)
        {
            Invoke(new EventHandler<WriteMessageEventArgs>(LogMessage), sender, e);
        }

        /// <summary>
        /// Runs on the UI thread via InvokeLogMessage.
        /// </summary>
        private void LogMessage(object sender, WriteMessageEventArgs e)
        {
            FreMessages.LogMessage(e.Message);
        }

        private void LoadOptions()
        {
            Manager.Core.LoadOptions();
            // Window placement is restored before the splitter values, which depend on the form's
            // size.
            Manager.Core.Options.FrmMainInfo.LoadToForm(this);
            scMain.Panel1Collapsed = !Manager.Core.Options.ExplorerBarIsVisible;
            scMain.SplitterDistance = Manager.Core.Options.ExplorerWidth;

            // Reverse of cbRefresh_SelectedIndexChanged. Setting the combo text can run that
            // handler, and SetControlStates with it, before any session tab exists.
            if (Manager.Core.Options.RefreshMode == RefreshMode.Auto)
                cbRefresh.Text = "Auto";
            else
                if (Manager.Core.Options.RefreshMode == RefreshMode.Manual)
                    cbRefresh.Text = "Manual";
                else
                    if (Manager.Core.Options.RefreshMode == RefreshMode.Timer)
                        cbRefresh.Text = "Timer";
                    else
                        if (Manager.Core.Options.RefreshMode == RefreshMode.Count)
                            cbRefresh.Text = "Max count";

            chkScrollToEnd.Checked = Manager.Core.Options.ScrollToEnd;
            // The stored values must lie within the spinners' ranges (100 to 60000 and 10 to
            // 1000); NumericUpDown throws on a Value outside them.
            nudRefreshTime.Value = (Decimal)Manager.Core.Options.RefreshInterval;
            nudRefreshMaxCount.Value = (Decimal)Manager.Core.Options.RefreshMaxCount;

            FreMessages.LoadOptions();
            FreTriggers.LoadOptions();
            FreCompare.LoadOptions();
            FreLogFile.LoadOptions();

            // Each recent-file entry opens through MRU_OnOpen, which loads the session named by
            // the entry's text.
            Manager.Core.Options.MRU.OnOpen += new EventHandler(MRU_OnOpen);
            Manager.Core.Options.MRU.UpdateControls(mnuMRU);
        }

        private void LogConnectionClosed(object sender, ConnectionStatusEventArgs e)
        {
            try
            {
                // The status is read before MonitoringSession.ConnectionClosed changes it. A
                // connection the log already saw as Closed is then not logged or alerted twice.
                // Without connection logging, it counts as not yet closed.
                Boolean alreadyClosed = false;
                if (ConnectionLogManager.Enabled)
                {
                    ConnectionView connectionView = Manager.Core.MonitoringSession.FindConnectionView(e.ConnectionID);
                    if (connectionView != null)
                        alreadyClosed = connectionView.Status == ConnectionStatus.Closed;
                }

                ConnectionView cv = Manager.Core.MonitoringSession.ConnectionClosed(e);

                // Null means the session had no view for this connection, so nothing is logged or
                // refreshed.
                if (cv == null)
                    return;

                if (!alreadyClosed)
                {
                    ConnectionLogManager.LogConnectionClosed(cv);

                    // Balloon alerts fire only while triggers are enabled and the window is
                    // minimized, when the tray icon is the visible surface.
                    if (Manager.Core.Options.EnableTriggers && (WindowState == FormWindowState.Minimized))
                    {
                        foreach (RequestConnectionView requestConnectionView in cv.Requests)
                        {
                            String messageText = "";

                            // The web method name is preferred to the URL as the label. With
                            // neither, the label is empty.
                            if (!String.IsNullOrEmpty(requestConnectionView.WebMethodName))
                            {
                                messageText = String.Format(" ({0})", requestConnectionView.WebMethodName);
                            }
                            else
                                if (!String.IsNullOrEmpty(requestConnectionView.WebUrl))
                                    messageText = String.Format(" ({0})", requestConnectionView.WebUrl);

                            // Only the first threshold that matches produces a balloon. A
                            // threshold of 0 disables its check. With SentDataTrigger 1000 and a
                            // request that sent 1500 bytes for method "GetUser", the text is "Sent
                            // 1500 bytes  (GetUser)", and received bytes and duration are not
                            // checked.
                            if ((Manager.Core.Options.SentDataTrigger > 0) && (requestConnectionView.BytesSent >= Manager.Core.Options.SentDataTrigger))
                                notifyIcon.ShowBalloonTip(3000, "TCP Spy .Net", String.Format("Sent {0} bytes {1}", requestConnectionView.BytesSent, messageText), ToolTipIcon.Warning);
                            else
                                if ((Manager.Core.Options.ReceivedDataTrigger > 0) && (requestConnectionView.BytesReceived >= Manager.Core.Options.ReceivedDataTrigger))
                                    notifyIcon.ShowBalloonTip(3000, "TCP Spy .Net", String.Format("Received {0} bytes {1}", requestConnectionView.BytesReceived, messageText), ToolTipIcon.Warning);
                                else
                                    if ((Manager.Core.Options.DurationTrigger > 0) && (requestConnectionView.Duration >= Manager.Core.Options.DurationTrigger))
                                        notifyIcon.ShowBalloonTip(3000, "TCP Spy .Net", String.Format("Duration {0} ms {1}", requestConnectionView.Duration, messageText), ToolTipIcon.Warning);
                        }
                    }
                }

                // Outside Auto this marks the grid for the timer's (or the next manual) refresh.
                FreInspectors.RefreshGrid();
                FreInspectors.RefreshCount();
            }
            catch (Exception exception)
            {
                // The error is shown here instead of flowing back through Invoke onto the
                // connection thread.
                MessageBox.Show(exception.ToString());
            }
        }

        private void LogConnectionOpenned(object sender, ConnectionStatusEventArgs e)
        {
            // Null means the open was not recorded, so the session is neither trimmed nor
            // refreshed.
            if (Manager.Core.MonitoringSession.ConnectionOpenned(e) != null)
            {
                // In Max count mode the oldest connections leave the session past the count.
                while (Manager.Core.Options.RefreshMode == RefreshMode.Count &&
                       Manager.Core.MonitoringSession.Connections.Count > Manager.Core.Options.RefreshMaxCount)
                    Manager.Core.MonitoringSession.RemoveConnectionView(Manager.Core.MonitoringSession.Connections[0]);
                // The grid is refreshed and scrolled only for the first tab's inspector, which
                // shows the monitoring session.
                FreInspectors.RefreshGrid();
                FreInspectors.ScrollToEnd();
            }
        }

        /// <summary>
        /// Only the session state changes here; the grid is refreshed on open and close.
        /// </summary>
        private void LogConnectionStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            Manager.Core.MonitoringSession.ConnectionStatusChanged(e);
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            using (FrmAbout frmAbout = new FrmAbout())
            {
                frmAbout.ShowDialog();
            }
        }

        private void mnuCheckForNewVersion_Click(object sender, EventArgs e)
        {
            // Not silent: the result is always reported, and a failed check is rethrown to the
            // application's error handling.
            CheckForUpdate(false);
        }

        private void mnuClear_Click(object sender, EventArgs e)
        {
            // Only the live monitoring session is cleared; sessions in other tabs keep their data.
            Manager.Core.MonitoringSession.Clear();
            FreMessages.Clear();
            FreStatistics.Clear();

            FreInspectors.RefreshAll();

            if (Manager.Core.Options.ForceGCOnClear)
                SystemUtils.FlushMemory(true);

            SetControlStates();

            // Refreshes the memory label right away and restarts the timer while ShowMemUsage is
            // set.
            timerMemUsage_Tick(null, EventArgs.Empty);
        }

        /// <summary>
        /// Walks from the last index down to 1, so closing an entry never shifts one still to be
        /// visited. Index 0 is left open. A session whose save is cancelled also stays open.
        /// </summary>
        private void mnuCloseAll_Click(object sender, EventArgs e)
        {
            for (int i = Manager.Core.Sessions.Count - 1; i > 0; i--)
                CloseSession(Manager.Core.Sessions[i]);
        }

        private void mnuCloseAllOpenedConnection_Click(object sender, EventArgs e)
        {
            // Affects the monitoring session only; the first tab's inspector is then fully
            // redrawn.
            Manager.Core.MonitoringSession.CloseAllConnections();
            FreInspectors.RefreshAll();
        }

        private void mnuCloseSession_Click(object sender, EventArgs e)
        {
            CloseSession(CurrentSession);
        }

        /// <summary>
        /// Nothing changes if the dialog is cancelled. On OK the listener is always stopped first,
        /// then restarted or navigated only when StartImmediatly is set for the chosen profile
        /// type.
        /// </summary>
        private void mnuConnection_Click(object sender, EventArgs e)
        {
            using (FrmConnection frmConnection = new FrmConnection())
            {
                if (frmConnection.ShowDialog() == DialogResult.Cancel)
                    return;

                mnuStop_Click(null, null);

                if (Manager.Core.Options.ProfileType == ProfileType.TCPServer && Manager.Core.Options.StartImmediatly)
                    mnuStart_Click(null, null);
                else
                    if (Manager.Core.Options.ProfileType == ProfileType.WebSite && Manager.Core.Options.StartImmediatly)
                        mnuExecute_Click(null, null);
            }

            SetControlStates();
        }

        private void mnuExecute_Click(object sender, EventArgs e)
        {
            Navigate(Manager.Core.Options.Url);
        }

        public void Navigate(string aUrl)
        {
            Uri uri = new Uri(aUrl);

            ConnectionManager.Stop();
            Thread.Sleep(100);
            ConnectionManager.Start(8888, uri.Host, uri.Port, true, Manager.Core.Options.DisableWebCache, true);
            Manager.Core.ServerState = ServerState.Started;
            SetControlStates();

            FreInspectors.Navigate(new Uri("http://127.0.0.1:8888" + uri.PathAndQuery));
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Called directly: the Stop button is disabled while paused and for a web site.
            if (Manager.Core.ServerState != ServerState.Stopped)
                mnuStop_Click(null, EventArgs.Empty);

            // Close, not Application.Exit: under Mono Exit skips FormClosed, where the options are
            // saved.
            Close();
        }

        private void mnuExplorerBar_Click(object sender, EventArgs e)
        {
            // SetControlStates then updates the check mark on the View menu item.
            scMain.Panel1Collapsed = !scMain.Panel1Collapsed;
            SetControlStates();
        }

        private void mnuInsertMarker_Click(object sender, EventArgs e)
        {
            // The marker goes into the first tab's inspector only.
            FreInspectors.InsertMarker();
        }

        private void mnuLoadSession_Click(object sender, EventArgs e)
        {
            String fileName = GuiHelper.OpenFile("Session (*.xml)|*.xml|All files (*.*)|*.*");
            // An empty name means the dialog was cancelled.
            if (String.IsNullOrEmpty(fileName))
                return;

            LoadSession(fileName);
        }

        private void mnuNewSession_Click(object sender, EventArgs e)
        {
            // Does nothing while the monitoring session is empty. Otherwise the current capture
            // moves to a new tab as an ordinary session, marked modified so closing it asks to
            // save. A fresh session takes its place behind the first tab and its frames.
            if (Manager.Core.MonitoringSession.Connections.Count > 0)
            {
                Manager.Core.MonitoringSession.Modified = true;
                LoadSession(Manager.Core.MonitoringSession);
                tcInspectorSessions.TabPages[tcInspectorSessions.TabPages.Count - 1].Text = Manager.Core.MonitoringSession.Name;

                Manager.Core.MonitoringSession = new ProfileSession();

                FreInspectors.CurrentSession = Manager.Core.MonitoringSession;
                FreStatistics.CurrentSession = Manager.Core.MonitoringSession;
                // The first tab's Tag must point at the new monitoring session, so CloseSession's
                // tab search and the monitoring check stay consistent.
                tcInspectorSessions.TabPages[0].Tag = Manager.Core.MonitoringSession;
                SetMonitorName();
                SetControlStates();
            }
        }

        private void mnuOptions_Click(object sender, EventArgs e)
        {
            using (FrmOption frmOption = new FrmOption())
            {
                // The result is ignored. States and the memory label are refreshed either way, so
                // a changed ShowMemUsage starts or stops the timer at once.
                frmOption.ShowDialog();
                SetControlStates();
                timerMemUsage_Tick(null, null);
            }
        }

        private void mnuPause_Click(object sender, EventArgs e)
        {
            // The message describes the state being entered, so it is chosen before Paused flips.
            if (Manager.Core.Paused)
                FreMessages.LogMessage("Server resumed");
            else
                FreMessages.LogMessage("Server paused");

            Manager.Core.Paused = !Manager.Core.Paused;

            if (Manager.Core.Paused)
                imgStatus.Image = Resources.Pause;
            else
                imgStatus.Image = Resources.Run;

            SetControlStates();
        }

        private void mnuRefresh_Click(object sender, EventArgs e)
        {
            FreInspectors.RefreshAll();
        }

        private void mnuRegisterVersion_Click(object sender, EventArgs e)
        {
            Manager.Core.RegisterVersion(false);
        }

        private void mnuSaveSession_Click(object sender, EventArgs e)
        {
            // A session without a file name goes through the Save As dialog. The tab title is
            // refreshed in either case, since that dialog can rename the session.
            SaveSession(CurrentSession);
            tcInspectorSessions.SelectedTab.Text = CurrentSession.Name;
        }

        private void mnuSaveSessionAs_Click(object sender, EventArgs e)
        {
            // The title changes only on a successful save, not when the dialog is cancelled.
            if (SaveSessionAs(CurrentSession))
                tcInspectorSessions.SelectedTab.Text = CurrentSession.Name;
        }

        private void mnuSessionProperties_Click(object sender, EventArgs e)
        {
            using (FrmSession frmSession = new FrmSession(CurrentSession, true))
            {
                if (frmSession.ShowDialog() == DialogResult.OK)
                {
                    // Accepted changes mark the session modified, so CloseSession later asks to
                    // save them.
                    CurrentSession.Modified = true;
                    tcInspectorSessions.SelectedTab.Text = CurrentSession.Name;
                }
            }
        }

        private void mnuStart_Click(object sender, EventArgs e)
        {
            // Runs in plain forwarding mode: source port to destination address and port, with
            // none of the web-site flags that Navigate uses.
            ConnectionManager.Start(Manager.Core.Options.SourcePort, Manager.Core.Options.DestinationIP, Manager.Core.Options.DestinationPort, false, false, false);

            // If the listener did not come up, only a message is logged and the state stays as
            // before.
            if (!ConnectionManager.Ready)
            {
                FreMessages.LogMessage("Unable to start the server");
                return;
            }

            SetMonitorName();
            Manager.Core.ServerState = ServerState.Started;
            imgStatus.Image = Resources.Run;
        }

        private void mnuStop_Click(object sender, EventArgs e)
        {
            // Also used before reconnecting or exiting. It is safe to call while already stopped,
            // as mnuConnection_Click does on every OK.
            ConnectionManager.Stop();
            Manager.Core.ServerState = ServerState.Stopped;
            imgStatus.Image = Resources.Stop;
        }

        private void mnuTrayExit_Click(object sender, EventArgs e)
        {
            // Goes through the main Exit item, so stopping and the options save follow the same
            // path.
            mnuExit.PerformClick();
        }

        private void mnuTrayRestore_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Normal;
        }

        private void mnuViewActiveConnections_Click(object sender, EventArgs e)
        {
            // The three view items switch the first tab's inspector; SetControlStates then moves
            // the check mark to the chosen item.
            FreInspectors.InspectorConnectionView = InspectorConnection.ActiveConnection;
            SetControlStates();
        }

        private void mnuViewAllConnections_Click(object sender, EventArgs e)
        {
            FreInspectors.InspectorConnectionView = InspectorConnection.AllConnection;
            SetControlStates();
        }

        private void mnuViewAllRequests_Click(object sender, EventArgs e)
        {
            FreInspectors.InspectorConnectionView = InspectorConnection.DetailledRequest;
            SetControlStates();
        }

        private void mnuUpgrade_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://store.kagi.com/cgi-bin/store.cgi?storeID=YOUR_STORE_ID&&");
        }

        private void MRU_OnOpen(object sender, EventArgs e)
        {
            // The item text is treated as the session file path.
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            if (menu != null)
                LoadSession(menu.Text);
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Normal;
        }

        private void NudRefreshTime_ValueChanged(object sender, EventArgs e)
        {
            // Decimal spinner values are truncated to int; the spinner range keeps them within 100
            // to 60000.
            Manager.Core.Options.RefreshInterval = (int)nudRefreshTime.Value;
        }

        private void nudRefreshMaxCount_ValueChanged(object sender, EventArgs e)
        {
            Manager.Core.Options.RefreshMaxCount = (int)nudRefreshMaxCount.Value;
        }

        private void SaveOptions()
        {
            // Each frame writes its settings into Options first; Manager.Core.SaveOptions then
            // writes them all to disk, so it must run last.
            Manager.Core.Options.FrmMainInfo.SaveFromForm(this);
            Manager.Core.Options.ExplorerBarIsVisible = !scMain.Panel1Collapsed;
            Manager.Core.Options.ExplorerWidth = scMain.SplitterDistance;

            FreInspectors.SaveOptions();
            FreStatistics.SaveOptions();
            FreMessages.SaveOptions();
            FreTriggers.SaveOptions();
            FreCompare.SaveOptions();
            FreLogFile.SaveOptions();

            Manager.Core.SaveOptions();
        }

        private void LoadSession(String aFileName)
        {
            // Deserializes from XML. The file name is stored on the session so later saves go back
            // to the same file, and the path is recorded as the most recent entry.
            ProfileSession profileSession = (ProfileSession)SerializationUtils.LoadObjectFromFile(aFileName, typeof(ProfileSession));
            profileSession.FileName = aFileName;
            Manager.Core.Options.MRU.OpenFile(aFileName);

            LoadSession(profileSession);
        }

        /// <summary>
        /// A null session is ignored. Sessions.Add runs before the tab is added, keeping list and
        /// tab indexes aligned for CurrentSession. Each tab gets its own inspector and statistics
        /// frames, filled to the page but hidden at creation. They are registered with Manager.Core
        /// so SetControlStates updates them.
        /// </summary>
        private void LoadSession(ProfileSession aProfileSession)
        {
            if (aProfileSession == null)
                return;

            try
            {
                tcInspectorSessions.SuspendLayout();
                Manager.Core.Sessions.Add(aProfileSession);

                TabPage tabPage = new TabPage(aProfileSession.Name);
                tabPage.Tag = aProfileSession;
                FreInspectors freInspectors = new FreInspectors();
                FreStatistics freStatistics = new FreStatistics();

                freInspectors.Dock = DockStyle.Fill;
                freInspectors.Visible = false;
                freStatistics.Dock = DockStyle.Fill;
                freStatistics.Visible = false;

                tabPage.Controls.Add(freInspectors);
                tabPage.Controls.Add(freStatistics);

                freInspectors.LoadOptions();
                freInspectors.CurrentSession = aProfileSession;
                Manager.Core.SessionInspectors.Add(freInspectors);

                freStatistics.LoadOptions();
                freStatistics.CurrentSession = aProfileSession;
                Manager.Core.SessionStatistics.Add(freStatistics);

                // Only the frames of the very first tab become FreInspectors and FreStatistics;
                // later tabs never replace them.
                if (tcInspectorSessions.TabPages.Count == 0)
                {
                    fFreInspectors = freInspectors;
                    fFreStatistics = freStatistics;
                }

                tcInspectorSessions.TabPages.Add(tabPage);
            }
            finally
            {
                // Layout resumes even if building the tab throws.
                tcInspectorSessions.ResumeLayout();
            }

            SetControlStates();
        }

        private Boolean SaveSession(ProfileSession aProfileSession)
        {
            // An empty file name goes to Save As. There, if the dialog returns OK, SaveSession
            // runs again and writes once a file name is set.
            if (String.IsNullOrEmpty(aProfileSession.FileName))
                return SaveSessionAs(aProfileSession);

            SerializationUtils.SaveObjectToFile(aProfileSession.FileName, aProfileSession);
            // Modified is cleared once the session is written, so a cancelled save keeps it.
            aProfileSession.Modified = false;

            return true;
        }

        private Boolean SaveSessionAs(ProfileSession aProfileSession)
        {
            using (FrmSession frmSession = new FrmSession(aProfileSession))
            {
                // Cancelling returns false, which lets CloseSession keep the session open.
                if (frmSession.ShowDialog() == DialogResult.OK)
                    return SaveSession(aProfileSession);
            }

            return false;
        }

        private static void SetMonitorName()
        {
            // The name comes from the local culture's short date and short time, joined by a
            // space.
            Manager.Core.MonitoringSession.Name = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
        }

        private void tiCompare_Click(object sender, EventArgs e)
        {
            // Like the other task-item handlers, this only sets Manager.Core.View.
            // SetControlStates reads View for the menu checks and to show the session tabs only
            // for Inspectors or Stats.
            Manager.Core.View = UIView.Compare;
        }

        private void tiInspector_Click(object sender, EventArgs e)
        {
            Manager.Core.View = UIView.Inspectors;
        }

        private void tiLogFile_Click(object sender, EventArgs e)
        {
            Manager.Core.View = UIView.LogFile;
        }

        /// <summary>
        /// The timer is switched off first and back on only while ShowMemUsage is set, so clearing
        /// the option stops the ticks. Integer division truncates: a working set of 52,953,088
        /// bytes gives 51,712 KB and then "50 MB".
        /// </summary>
        private void timerMemUsage_Tick(object sender, EventArgs e)
        {
            timerMemUsage.Enabled = false;

            if (Manager.Core.Options.ShowMemUsage)
            {
                lblMemUsage.Text = ((Process.GetCurrentProcess().WorkingSet64 / 1024) / 1024).ToString() + " MB";
                timerMemUsage.Enabled = true;
            }
            else
            {
                lblMemUsage.Text = "";
            }
        }

        private void tiStats_Click(object sender, EventArgs e)
        {
            Manager.Core.View = UIView.Stats;
        }

        private void tiMessages_Click(object sender, EventArgs e)
        {
            Manager.Core.View = UIView.Messages;
        }

        private void tiTriggers_Click(object sender, EventArgs e)
        {
            Manager.Core.View = UIView.Triggers;
        }

        /// <summary>
        /// The designer layout is built after the base class setup. Images are set in code through
        /// GuiHelper. All panels and the tab control fill pnlMain and stack there, so the visible
        /// one takes the whole area.
        /// </summary>
        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();

            InitializeComponent();

            notifyIcon.Icon = WinFormsUtils.GetApplicationIcon();

            tiInspector.Image = GuiHelper.GetTransparentImage(Resources.Inspector);
            tiLogFile.Image = GuiHelper.GetTransparentImage(Resources.LogFile);
            tiStats.Image = GuiHelper.GetTransparentImage(Resources.Stats);
            tiMessages.Image = GuiHelper.GetTransparentImage(Resources.Messages);
            tiTriggers.Image = GuiHelper.GetTransparentImage(Resources.Triggers);
            tiCompare.Image = GuiHelper.GetTransparentImage(Resources.Compare);

            FreLogFile.Dock = DockStyle.Fill;
            FreMessages.Dock = DockStyle.Fill;
            FreTriggers.Dock = DockStyle.Fill;
            FreCompare.Dock = DockStyle.Fill;
            tcInspectorSessions.Dock = DockStyle.Fill;
        }

        protected override string GetFormTitle()
        {
            string title = "TCP Spy .Net";

            // The Pro suffix depends on Manager.Core.IsProEdition when the title is requested.
            if (Manager.Core.IsProEdition)
                title += " - Professional Edition";

            return title;
        }

        /// <summary>
        /// Writes to the messages panel directly, without Invoke, so it must be called on the UI
        /// thread.
        /// </summary>
        public void LogMessage(string aMessage)
        {
            FreMessages.LogMessage(aMessage);
        }

        /// <summary>
        /// Rebuilds enabled, visible and checked states from Manager.Core each time it is called.
        /// It can run before the first session tab exists, which is why FreInspectors and
        /// FreStatistics are checked for null. Start, Stop and Pause apply only to the forwarding
        /// profile; Execute applies only to the web-site profile.
        /// </summary>
        public void SetControlStates()
        {
            if (Manager.Core.Options.ProfileType == ProfileType.TCPServer)
            {
                lblStatus.Text = Manager.Core.ServerState.ToString();
                lblSource.Text = String.Format("Source: {0}:{1}", Manager.Core.Options.SourceIP, Manager.Core.Options.SourcePort);
                lblInfoDestination.Text = String.Format("Destination: {0}:{1}", Manager.Core.Options.DestinationIP, Manager.Core.Options.DestinationPort);
            }
            else
            {
                lblStatus.Text = "";
                lblSource.Text = "Web site";
                lblInfoDestination.Text = Manager.Core.Options.Url;
            }

            if (Manager.Core.Paused)
                lblPaused.Text = "Paused";
            else
                lblPaused.Text = "";

            butPause.Enabled = (Manager.Core.Options.ProfileType == ProfileType.TCPServer && Manager.Core.ServerState == ServerState.Started);
            butStop.Enabled = (Manager.Core.Options.ProfileType == ProfileType.TCPServer && !Manager.Core.Paused && Manager.Core.ServerState != ServerState.Stopped);
            butStart.Enabled = (Manager.Core.Options.ProfileType == ProfileType.TCPServer && !Manager.Core.Paused && Manager.Core.ServerState == ServerState.Stopped);
            butExecute.Enabled = (Manager.Core.Options.ProfileType == ProfileType.WebSite);

            mnuPause.Enabled = (Manager.Core.Options.ProfileType == ProfileType.TCPServer && Manager.Core.ServerState == ServerState.Started);
            mnuStop.Enabled = (Manager.Core.Options.ProfileType == ProfileType.TCPServer && !Manager.Core.Paused && Manager.Core.ServerState != ServerState.Stopped);
            mnuStart.Enabled = (Manager.Core.Options.ProfileType == ProfileType.TCPServer && !Manager.Core.Paused && Manager.Core.ServerState == ServerState.Stopped);
            mnuExecute.Enabled = (Manager.Core.Options.ProfileType == ProfileType.WebSite);

            // Connection settings can change only while stopped, or at any time for a web site,
            // since Navigate restarts the listener itself.
            mnuConnection.Enabled = (Manager.Core.ServerState == ServerState.Stopped || Manager.Core.Options.ProfileType == ProfileType.WebSite);
            butConnections.Enabled = mnuConnection.Enabled;
            mnuExplorerBar.Checked = !scMain.Panel1Collapsed;

            mnuRegisterVersion.Enabled = (Manager.Core.IsProEdition && !Manager.Core.IsRegistered);
            mnuUpgrade.Visible = !Manager.Core.IsProEdition;

            mnuViewActiveConnections.Checked = (FreInspectors != null) && (FreInspectors.InspectorConnectionView == InspectorConnection.ActiveConnection);
            mnuViewAllConnections.Checked = (FreInspectors != null) && (FreInspectors.InspectorConnectionView == InspectorConnection.AllConnection);
            mnuViewAllRequests.Checked = (FreInspectors != null) && (FreInspectors.InspectorConnectionView == InspectorConnection.DetailledRequest);

            // Both items get Ctrl+S in the designer. Here only the enabled one keeps it: Stop
            // while running, Start otherwise.
            if (mnuStop.Enabled)
            {
                mnuStart.ShortcutKeys = Keys.None;
                mnuStop.ShortcutKeys = Keys.Control | Keys.S;
            }
            else
            {
                mnuStop.ShortcutKeys = Keys.None;
                mnuStart.ShortcutKeys = Keys.Control | Keys.S;
            }

            mnuInspectors.Checked = (Manager.Core.View == UIView.Inspectors);
            mnuStatistics.Checked = (Manager.Core.View == UIView.Stats);
            mnuTriggers.Checked = (Manager.Core.View == UIView.Triggers);
            mnuMessages.Checked = (Manager.Core.View == UIView.Messages);
            mnuCompare.Checked = (Manager.Core.View == UIView.Compare);
            mnuLogFile.Checked = (Manager.Core.View == UIView.LogFile);

            foreach (var inspector in Manager.Core.SessionInspectors)
                inspector.SetControlStates();

            foreach (var statistic in Manager.Core.SessionStatistics)
                statistic.SetControlStates();

            FreMessages.SetControlStates();
            FreTriggers.SetControlStates();
            FreCompare.SetControlStates();
            FreLogFile.SetControlStates();

            tcInspectorSessions.Visible = (Manager.Core.View == UIView.Inspectors || Manager.Core.View == UIView.Stats);

            nudRefreshTime.Enabled = (Manager.Core.Options.RefreshMode == RefreshMode.Timer);
            nudRefreshMaxCount.Enabled = (Manager.Core.Options.RefreshMode == RefreshMode.Count);

            // Non-Pro editions force these panels hidden; in Pro their current visibility is kept.
            FreTriggers.Visible = FreTriggers.Visible && Manager.Core.IsProEdition;
            mnuTriggers.Visible = Manager.Core.IsProEdition;

            FreCompare.Visible = FreCompare.Visible && Manager.Core.IsProEdition;
            mnuCompare.Visible = Manager.Core.IsProEdition;

            if (FreStatistics != null)
                FreStatistics.Visible = FreStatistics.Visible && Manager.Core.IsProEdition;

            mnuStatistics.Visible = Manager.Core.IsProEdition;

            // Session handling, the connection view menu and registration appear only in the Pro
            // edition.
            butNewSession.Visible = Manager.Core.IsProEdition;
            butSaveSession.Visible = Manager.Core.IsProEdition;
            butLoadSession.Visible = Manager.Core.IsProEdition;
            butCloseSession.Visible = Manager.Core.IsProEdition;

            mnuCloseAll.Visible = Manager.Core.IsProEdition;
            mnuNewSession.Visible = Manager.Core.IsProEdition;
            mnuSaveSession.Visible = Manager.Core.IsProEdition;
            mnuLoadSession.Visible = Manager.Core.IsProEdition;
            mnuCloseSession.Visible = Manager.Core.IsProEdition;
            mnuSessionProperties.Visible = Manager.Core.IsProEdition;
            mnuSaveSessionAs.Visible = Manager.Core.IsProEdition;
            mnuMRU.Visible = Manager.Core.IsProEdition;

            sepSession1.Visible = Manager.Core.IsProEdition;
            sepSession2.Visible = Manager.Core.IsProEdition;
            sepSession3.Visible = Manager.Core.IsProEdition;
            sepSession4.Visible = Manager.Core.IsProEdition;

            sepButSession1.Visible = Manager.Core.IsProEdition;
            sepButSession2.Visible = Manager.Core.IsProEdition;

            mnuSepInspectorConnectionView.Visible = Manager.Core.IsProEdition;
            mnuInspectorConnectionView.Visible = Manager.Core.IsProEdition;

            mnuRegisterVersion.Visible = Manager.Core.IsProEdition;
        }

        /// <summary>
        /// Relies on Sessions and the tabs sharing the same order, as LoadSession keeps them.
        /// </summary>
        public ProfileSession CurrentSession
        {
            get
            {
                if (tcInspectorSessions.TabIndex < 0)
                    return null;

                return Manager.Core.Sessions[tcInspectorSessions.SelectedIndex];
            }
        }

        public FreInspectors FreInspectors
        {
            get { return fFreInspectors; }
        }

        public FreStatistics FreStatistics
        {
            get { return fFreStatistics; }
        }

        /// <summary>
        /// The getter assumes a first tab exists; the setter does nothing when there are no tabs.
        /// </summary>
        public string MonitoringTabText
        {
            get { return tcInspectorSessions.TabPages[0].Text; }

            set
            {
                if (tcInspectorSessions.TabPages.Count == 0)
                    return;

                tcInspectorSessions.TabPages[0].Text = value;
            }
        }
    }
}
