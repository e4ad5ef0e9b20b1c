/*
 * Shows a captured connection's received and sent payloads as formatted XML in two read-only
 * panes, with received on top and sent below in a horizontal split. DoInitializeComponent builds
 * that layout after the base setup and tints both panes. LoadConnectionView refills the panes for
 * each connection view it is given. SetControlStates applies the word-wrap option to both panes.
 * Text is formatted only when it starts with an XML declaration, and the sent bytes are
 * decompressed first when the view reports GZip or Deflate.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Manager;
using static Daldevel.TcpSpy.Manager.Core;
using Daldevel.TcpSpy.Helpers;

namespace Daldevel.TcpSpy.Frames.Inspectors
{
    public class FreXmlInspector : FreBaseInspector
    {
        private SplitContainer splitContainer2;
        private RichTextBox txtSent;
        private RichTextBox txtReceived;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            splitContainer2 = new System.Windows.Forms.SplitContainer();
            txtReceived = new System.Windows.Forms.RichTextBox();
            txtSent = new System.Windows.Forms.RichTextBox();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer2.Location = new System.Drawing.Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.Controls.Add(txtReceived);
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(txtSent);
            splitContainer2.Size = new System.Drawing.Size(423, 329);
            splitContainer2.SplitterDistance = 128;
            splitContainer2.TabIndex = 5;
            // 
            // txtReceived
            // 
            txtReceived.Dock = System.Windows.Forms.DockStyle.Fill;
            txtReceived.Font = new System.Drawing.Font("Tahoma", 8.25F);
            txtReceived.Location = new System.Drawing.Point(0, 0);
            txtReceived.Name = "txtReceived";
            txtReceived.ReadOnly = true;
            txtReceived.Size = new System.Drawing.Size(423, 128);
            txtReceived.TabIndex = 0;
            txtReceived.Text = "";
            txtReceived.WordWrap = false;
            // 
            // txtSent
            // 
            txtSent.Dock = System.Windows.Forms.DockStyle.Fill;
            txtSent.Font = new System.Drawing.Font("Tahoma", 8.25F);
            txtSent.Location = new System.Drawing.Point(0, 0);
            txtSent.Name = "txtSent";
            txtSent.ReadOnly = true;
            txtSent.Size = new System.Drawing.Size(423, 197);
            txtSent.TabIndex = 0;
            txtSent.Text = "";
            txtSent.WordWrap = false;
            // 
            // FreXmlInspector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainer2);
            this.Name = "FreXmlInspector";
            this.Size = new System.Drawing.Size(423, 329);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.ResumeLayout(false);
            ResumeLayout(false);
        }

        public FreXmlInspector()
        {
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();

            this.InitializeComponent();

            txtReceived.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
            txtSent.BackColor = System.Drawing.Color.FromArgb(214, 223, 247);
        }

        public override void LoadConnectionView(ConnectionView aConnectionView)
        {
            base.LoadConnectionView(aConnectionView);

            // A null view clears both panes, after the base class has already been handed the
            // null.
            if (aConnectionView == null)
            {
                txtReceived.Text = "";
                txtSent.Text = "";
                return;
            }

            // Only views that kept all their data are decoded; anything else puts a notice in both
            // panes and returns.
            if (aConnectionView.KeepData != KeepData.All)
            {
                txtReceived.Text = "Data not available, check your options";
                txtSent.Text = "Data not available, check your options";
                return;
            }

            aConnectionView.Analyse();

            try
            {
                string sXml = Options.CurrentEncoding.GetString(aConnectionView.Received);

                if (sXml.StartsWith("<?xml", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Malformed XML here is told in this pane, and the sent data is still shown.
                    try
                    {
                        txtReceived.Text = BusinessHelper.FormatXml(sXml);
                    }
                    catch
                    {
                        txtReceived.Text = "Xml is not valid";
                    }
                }
                else
                {
                    txtReceived.Text = "No Xml available";
                }

                // The compression mode is applied only to the sent bytes; the received bytes above
                // are always decoded with the current encoding.
                if (aConnectionView.DataHttpCompression == HttpCompressionMode.GZip)
                {
                    sXml = BusinessHelper.GzipDecompressAsString(aConnectionView.Sent);
                }
                else if (aConnectionView.DataHttpCompression == HttpCompressionMode.Deflate)
                {
                    sXml = BusinessHelper.DeflateDecompressAsString(aConnectionView.Sent);
                }
                else
                    sXml = Options.CurrentEncoding.GetString(aConnectionView.Sent);

                // The prefix test ignores letter case, so a payload starting with "<root>" and no
                // declaration shows "No Xml available".
                if (sXml.StartsWith("<?xml", StringComparison.InvariantCultureIgnoreCase))
                {
                    txtSent.Text = BusinessHelper.FormatXml(sXml);
                }
                else
                {
                    txtSent.Text = "No Xml available";
                }
            }
            catch
            {
                // A failure while decoding, decompressing or formatting the sent data lands here
                // and changes only the sent pane, so the received pane keeps its text.
                txtSent.Text = "Xml is not valid";
            }
        }

        /// <summary>
        /// Both panes start with wrapping off in InitializeComponent and follow Options.WordWrap
        /// from here on.
        /// </summary>
        public override void SetControlStates()
        {
            txtReceived.WordWrap = Options.WordWrap;
            txtSent.WordWrap = Options.WordWrap;
        }

    }
}
