/*
 * Shows the body of the bytes out of the connection view loaded last, as text. After the null and
 * KeepData checks, Analyse runs and the compression mode picks gzip, deflate or plain decoding
 * with the options' encoding. Any exception from these ends in an error message in the box.
 */
using System;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Frames.Inspectors
{
    /// <summary>
    /// The response body (bytes out), decompressed when its header names gzip or deflate.
    /// </summary>
    public class FreDecompressedInspector : FreBaseInspector
    {
        private TextBox txtSent;

        public FreDecompressedInspector()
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

            // A null view clears the box; the base call has already stored it as the current view.
            if (aConnectionView == null)
            {
                txtSent.Text = "";
                return;
            }

            if (aConnectionView.KeepData != KeepData.All)
            {
                txtSent.Text = DATA_NOT_AVAILABLE;
                return;
            }

            // Analyse splits the header from the body; DataHttpCompression reads the header.
            aConnectionView.Analyse();

            try
            {
                if (aConnectionView.DataHttpCompression == HttpCompressionMode.GZip)
                {
                    txtSent.Text = BusinessHelper.GzipDecompressAsString(aConnectionView.Sent);
                }
                else if (aConnectionView.DataHttpCompression == HttpCompressionMode.Deflate)
                {
                    txtSent.Text = BusinessHelper.DeflateDecompressAsString(aConnectionView.Sent);
                }
                else
                {
                    // Any other mode is taken as uncompressed and decoded with the encoding chosen
                    // in the options.
                    txtSent.Text = Core.Options.CurrentEncoding.GetString(aConnectionView.Sent);
                }
            }
            catch (Exception lException)
            {
                // A truncated or chunked body does not decompress.
                txtSent.Text = "Unable to decompress data: " + lException.Message;
            }
        }

        public override void SetControlStates()
        {
            base.SetControlStates();
            // Word wrap follows the options on each call; the base versions do nothing here.
            txtSent.WordWrap = Core.Options.WordWrap;
        }

        private void InitializeComponent()
        {
            this.txtSent = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtSent
            // 
            this.txtSent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSent.Multiline = true;
            this.txtSent.Name = "txtSent";
            this.txtSent.ReadOnly = true;
            this.txtSent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSent.TabIndex = 0;
            // 
            // FreDecompressedInspector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtSent);
            this.Name = "FreDecompressedInspector";
            this.Size = new System.Drawing.Size(423, 329);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
