/*
 * Lets the user choose the log type and shows the current log file read-only. The combo box index
 * and the LogType value are cast into each other, so LoadOptions and the change handler share one
 * mapping. Whenever the frame turns visible, OnVisibleChanged reads the file named in the options
 * again.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Frames
{
    /// <summary>
    /// Chooses where closed connections are logged and shows the log file as ConnectionLogManager
    /// wrote it. The file is read again each time the frame is shown.
    /// </summary>
    public class FreLogFile : FreBase
    {
        private Panel pnlTop;
        private Label lblLogType;
        private ComboBox cbLogType;
        private Label lblFileName;
        private TextBox txtLogFile;

        public FreLogFile()
        {
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            this.InitializeComponent();
            // The items follow the order of LogType: None (the grid only), File, Both.
            cbLogType.Items.AddRange(new object[] { Consts.LOG_TYPE_UI, Consts.LOG_TYPE_FILE, Consts.LOG_TYPE_BOTH });
        }

        /// <summary>
        /// The choice is written to the options at once; FrmMain.SetControlStates then binds or
        /// unbinds the inspectors' grid.
        /// </summary>
        private void cbLogType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 (no selection) is ignored, and so is the value already stored. For
            // example, LoadOptions setting index 1 while the options hold LogType 1 returns here
            // without calling FrmMain.SetControlStates.
            if (cbLogType.SelectedIndex < 0 || Core.Options.CurrentLogType == (LogType)cbLogType.SelectedIndex)
            {
                return;
            }

            Core.Options.CurrentLogType = (LogType)cbLogType.SelectedIndex;
            Core.FrmMain.SetControlStates();
        }

        private void LoadLogFile()
        {
            lblFileName.Text = Core.Options.OutputFileName;

            if (File.Exists(Core.Options.OutputFileName))
            {
                txtLogFile.Text = File.ReadAllText(Core.Options.OutputFileName);
                // Moving the caret to the end and scrolling there puts the newest entries in view.
                txtLogFile.SelectionStart = txtLogFile.TextLength;
                txtLogFile.ScrollToCaret();
            }
            else
            {
                txtLogFile.Text = "";
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // The options may still be null when the frame first becomes visible, so the file is
            // read only once they exist.
            if (Visible && Core.Options != null)
            {
                LoadLogFile();
            }
        }

        public override void LoadOptions()
        {
            cbLogType.SelectedIndex = (int)Core.Options.CurrentLogType;
        }

        public override void SetControlStates()
        {
            this.Visible = Core.View == UIView.LogFile;
        }

        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblLogType = new System.Windows.Forms.Label();
            this.cbLogType = new System.Windows.Forms.ComboBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtLogFile = new System.Windows.Forms.TextBox();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblFileName);
            this.pnlTop.Controls.Add(this.cbLogType);
            this.pnlTop.Controls.Add(this.lblLogType);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(484, 30);
            this.pnlTop.TabIndex = 0;
            // 
            // lblLogType
            // 
            this.lblLogType.AutoSize = true;
            this.lblLogType.Location = new System.Drawing.Point(3, 8);
            this.lblLogType.Name = "lblLogType";
            this.lblLogType.Size = new System.Drawing.Size(52, 13);
            this.lblLogType.TabIndex = 0;
            this.lblLogType.Text = "Log type:";
            // 
            // cbLogType
            // 
            this.cbLogType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogType.Location = new System.Drawing.Point(61, 4);
            this.cbLogType.Name = "cbLogType";
            this.cbLogType.Size = new System.Drawing.Size(80, 21);
            this.cbLogType.TabIndex = 1;
            this.cbLogType.SelectedIndexChanged += new System.EventHandler(this.cbLogType_SelectedIndexChanged);
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(150, 8);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(0, 13);
            this.lblFileName.TabIndex = 2;
            // 
            // txtLogFile
            // 
            this.txtLogFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtLogFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLogFile.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.txtLogFile.Multiline = true;
            this.txtLogFile.Name = "txtLogFile";
            this.txtLogFile.ReadOnly = true;
            this.txtLogFile.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLogFile.TabIndex = 1;
            this.txtLogFile.WordWrap = false;
            // 
            // FreLogFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtLogFile);
            this.Controls.Add(this.pnlTop);
            this.Name = "FreLogFile";
            this.Size = new System.Drawing.Size(484, 252);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
