/*
 * Shows download progress in a small fixed, topmost dialog, where a label and a progress bar
 * report Position and Length in whole kilobytes. Setting either property keeps Position no greater
 * than Length and redraws at once through SetControlStates; DoInitializeComponent builds the
 * layout.
 */
using System;
using System.Windows.Forms;

namespace Daldevel.TcpSpy.Forms
{
    public class FrmDownloadUpgrade : FrmBase
    {
        private System.ComponentModel.IContainer components;
        private ProgressBar progressBar1;
        private Label lblText;
        /// <summary>
        /// Byte counts; both setters keep fPosition no greater than fLength.
        /// </summary>
        private long fLength;
        private long fPosition;

        public FrmDownloadUpgrade()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 30);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(347, 26);
            this.progressBar1.TabIndex = 0;
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(13, 11);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(35, 13);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "label1";
            // 
            // FrmDownloadUpgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 78);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmDownloadUpgrade";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmDownloadUpgrade";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Integer division truncates to kilobytes, so 1536 of 4096 bytes shows "Downloading 1 kb
        /// of 4 kb". Because Position never exceeds Length, the bar value never exceeds its
        /// maximum. Update repaints the form right away.
        /// </summary>
        private void SetControlStates()
        {
            lblText.Text = String.Format("Downloading {0} kb of {1} kb",
                                         Position/(1024),
                                         Length/(1024));
            progressBar1.Maximum = (int)(Length / 1024);
            progressBar1.Value = (int)(Position / 1024);
            Update();
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            InitializeComponent();
        }

        public long Position
        {
            get { return fPosition; }
            set
            {
                if(value > fLength)
                {
                    fPosition = fLength;
                }
                else
                {
                    fPosition = value;
                }
                SetControlStates();
            }
        }

        public long Length
        {
            get { return fLength; }
            set
            {
                fLength = value;
                // A shorter length caps the position again, as the Position setter does.
                if (fPosition > fLength)
                {
                    fPosition = fLength;
                }
                SetControlStates();
            }
        }
    }
}
