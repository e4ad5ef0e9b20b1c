using System;
using System.Windows.Forms;

namespace Daldevel.TcpSpy.Frames.Inspectors
{
    /// <summary>
    /// Browser of the Web site tab. FrmMain.Navigate points it at the local relay, so the pages it
    /// loads are captured like any other connection.
    /// </summary>
    public class FreHtmlInspector : FreBaseInspector
    {
        private WebBrowser webBrowser;

        public FreHtmlInspector()
        {
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            this.InitializeComponent();
        }

        public void Navigate(Uri aUrl)
        {
            webBrowser.Navigate(aUrl);
        }

        private void InitializeComponent()
        {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.TabIndex = 0;
            // 
            // FreHtmlInspector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.Name = "FreHtmlInspector";
            this.Size = new System.Drawing.Size(423, 329);
            this.ResumeLayout(false);
        }
    }
}
