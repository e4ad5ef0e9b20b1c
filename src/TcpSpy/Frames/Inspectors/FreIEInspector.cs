/*
 * Renders the body of the bytes out of the loaded connection view in a WebBrowser control by
 * setting its DocumentText. A null view blanks the page, and a view that did not keep all its data
 * shows a notice.
 */
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Frames.Inspectors
{
    /// <summary>
    /// The response body (bytes out) rendered by a browser.
    /// </summary>
    public class FreIEInspector : FreBaseInspector
    {
        private WebBrowser webBrowser;

        public FreIEInspector()
        {
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            this.InitializeComponent();
        }

        public override void LoadConnectionView(ConnectionView aConnectionView)
        {
            base.LoadConnectionView(aConnectionView);

            if (aConnectionView == null)
            {
                webBrowser.DocumentText = "";
                return;
            }

            if (aConnectionView.KeepData != KeepData.All)
            {
                webBrowser.DocumentText = DATA_NOT_AVAILABLE;
                return;
            }

            // Analyse splits the response header from its body.
            aConnectionView.Analyse();
            // DocumentText takes a string, so the body bytes are first decoded with the encoding
            // chosen in the options.
            webBrowser.DocumentText = Core.Options.CurrentEncoding.GetString(aConnectionView.Sent);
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
            // FreIEInspector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.Name = "FreIEInspector";
            this.Size = new System.Drawing.Size(423, 329);
            this.ResumeLayout(false);
        }
    }
}
