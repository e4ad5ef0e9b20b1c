/*
 * Builds its controls and fills them from Core.Options inside the base constructor's
 * DoInitializeComponent call; the radio buttons then enable one group box at a time. OK checks
 * only the chosen profile's fields, in a fixed order. The first failure shows a message and keeps
 * the form open; otherwise the fields go back to Core.Options and DialogResult becomes OK.
 */
using System;
using System.Net;
using System.Windows.Forms;

using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Forms
{
    /// <summary>
    /// The connection profile: a TCP server relayed from a local port, or a web site browsed
    /// through the relay. OK stores it in Core.Options; FrmMain then stops the relay and starts it
    /// again when Start immediately is set.
    /// </summary>
    public class FrmConnection : FrmBase
    {
        /// <summary>
        /// Wires two handlers: rbTCPServer's CheckedChanged and butOK's Click. butCancel closes
        /// through its own DialogResult, with no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbTCPServer = new System.Windows.Forms.RadioButton();
            this.rbWebSite = new System.Windows.Forms.RadioButton();
            this.gbTCPServer = new System.Windows.Forms.GroupBox();
            this.lblSourcePort = new System.Windows.Forms.Label();
            this.txtSourcePort = new System.Windows.Forms.TextBox();
            this.lblDestinationHost = new System.Windows.Forms.Label();
            this.txtDestinationHost = new System.Windows.Forms.TextBox();
            this.lblDestinationPort = new System.Windows.Forms.Label();
            this.txtDestinationPort = new System.Windows.Forms.TextBox();
            this.gbWebSite = new System.Windows.Forms.GroupBox();
            this.lblUrl = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.chkDisableWebCache = new System.Windows.Forms.CheckBox();
            this.lblKeepData = new System.Windows.Forms.Label();
            this.cbKeepData = new System.Windows.Forms.ComboBox();
            this.chkStartImmediatly = new System.Windows.Forms.CheckBox();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.gbTCPServer.SuspendLayout();
            this.gbWebSite.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbTCPServer
            // 
            this.rbTCPServer.AutoSize = true;
            this.rbTCPServer.Location = new System.Drawing.Point(14, 12);
            this.rbTCPServer.Name = "rbTCPServer";
            this.rbTCPServer.Size = new System.Drawing.Size(78, 17);
            this.rbTCPServer.TabIndex = 0;
            this.rbTCPServer.Text = "TCP server";
            this.rbTCPServer.UseVisualStyleBackColor = true;
            this.rbTCPServer.CheckedChanged += new System.EventHandler(this.rbTCPServer_CheckedChanged);
            // 
            // rbWebSite
            // 
            this.rbWebSite.AutoSize = true;
            this.rbWebSite.Location = new System.Drawing.Point(128, 12);
            this.rbWebSite.Name = "rbWebSite";
            this.rbWebSite.Size = new System.Drawing.Size(66, 17);
            this.rbWebSite.TabIndex = 1;
            this.rbWebSite.Text = "Web site";
            this.rbWebSite.UseVisualStyleBackColor = true;
            // 
            // gbTCPServer
            // 
            this.gbTCPServer.Controls.Add(this.lblSourcePort);
            this.gbTCPServer.Controls.Add(this.txtSourcePort);
            this.gbTCPServer.Controls.Add(this.lblDestinationHost);
            this.gbTCPServer.Controls.Add(this.txtDestinationHost);
            this.gbTCPServer.Controls.Add(this.lblDestinationPort);
            this.gbTCPServer.Controls.Add(this.txtDestinationPort);
            this.gbTCPServer.Location = new System.Drawing.Point(8, 38);
            this.gbTCPServer.Name = "gbTCPServer";
            this.gbTCPServer.Size = new System.Drawing.Size(344, 106);
            this.gbTCPServer.TabIndex = 2;
            this.gbTCPServer.TabStop = false;
            this.gbTCPServer.Text = "TCP server";
            // 
            // lblSourcePort
            // 
            this.lblSourcePort.AutoSize = true;
            this.lblSourcePort.Location = new System.Drawing.Point(10, 25);
            this.lblSourcePort.Name = "lblSourcePort";
            this.lblSourcePort.Size = new System.Drawing.Size(65, 13);
            this.lblSourcePort.TabIndex = 0;
            this.lblSourcePort.Text = "Source port";
            // 
            // txtSourcePort
            // 
            this.txtSourcePort.Location = new System.Drawing.Point(120, 22);
            this.txtSourcePort.Name = "txtSourcePort";
            this.txtSourcePort.Size = new System.Drawing.Size(70, 21);
            this.txtSourcePort.TabIndex = 1;
            // 
            // lblDestinationHost
            // 
            this.lblDestinationHost.AutoSize = true;
            this.lblDestinationHost.Location = new System.Drawing.Point(10, 51);
            this.lblDestinationHost.Name = "lblDestinationHost";
            this.lblDestinationHost.Size = new System.Drawing.Size(87, 13);
            this.lblDestinationHost.TabIndex = 2;
            this.lblDestinationHost.Text = "Destination host";
            // 
            // txtDestinationHost
            // 
            this.txtDestinationHost.Location = new System.Drawing.Point(120, 48);
            this.txtDestinationHost.Name = "txtDestinationHost";
            this.txtDestinationHost.Size = new System.Drawing.Size(212, 21);
            this.txtDestinationHost.TabIndex = 3;
            // 
            // lblDestinationPort
            // 
            this.lblDestinationPort.AutoSize = true;
            this.lblDestinationPort.Location = new System.Drawing.Point(10, 77);
            this.lblDestinationPort.Name = "lblDestinationPort";
            this.lblDestinationPort.Size = new System.Drawing.Size(86, 13);
            this.lblDestinationPort.TabIndex = 4;
            this.lblDestinationPort.Text = "Destination port";
            // 
            // txtDestinationPort
            // 
            this.txtDestinationPort.Location = new System.Drawing.Point(120, 74);
            this.txtDestinationPort.Name = "txtDestinationPort";
            this.txtDestinationPort.Size = new System.Drawing.Size(70, 21);
            this.txtDestinationPort.TabIndex = 5;
            // 
            // gbWebSite
            // 
            this.gbWebSite.Controls.Add(this.lblUrl);
            this.gbWebSite.Controls.Add(this.txtUrl);
            this.gbWebSite.Controls.Add(this.chkDisableWebCache);
            this.gbWebSite.Location = new System.Drawing.Point(8, 152);
            this.gbWebSite.Name = "gbWebSite";
            this.gbWebSite.Size = new System.Drawing.Size(344, 78);
            this.gbWebSite.TabIndex = 3;
            this.gbWebSite.TabStop = false;
            this.gbWebSite.Text = "Web site";
            // 
            // lblUrl
            // 
            this.lblUrl.AutoSize = true;
            this.lblUrl.Location = new System.Drawing.Point(10, 25);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(26, 13);
            this.lblUrl.TabIndex = 0;
            this.lblUrl.Text = "URL";
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(120, 22);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(212, 21);
            this.txtUrl.TabIndex = 1;
            // 
            // chkDisableWebCache
            // 
            this.chkDisableWebCache.AutoSize = true;
            this.chkDisableWebCache.Location = new System.Drawing.Point(120, 50);
            this.chkDisableWebCache.Name = "chkDisableWebCache";
            this.chkDisableWebCache.Size = new System.Drawing.Size(112, 17);
            this.chkDisableWebCache.TabIndex = 2;
            this.chkDisableWebCache.Text = "Disable web cache";
            this.chkDisableWebCache.UseVisualStyleBackColor = true;
            // 
            // lblKeepData
            // 
            this.lblKeepData.AutoSize = true;
            this.lblKeepData.Location = new System.Drawing.Point(18, 245);
            this.lblKeepData.Name = "lblKeepData";
            this.lblKeepData.Size = new System.Drawing.Size(56, 13);
            this.lblKeepData.TabIndex = 4;
            this.lblKeepData.Text = "Keep data";
            // 
            // cbKeepData
            // 
            this.cbKeepData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKeepData.FormattingEnabled = true;
            this.cbKeepData.Items.AddRange(new object[] {
            Consts.KEEP_DATA_ALL,
            Consts.KEEP_DATA_HEADER,
            Consts.KEEP_DATA_NONE});
            this.cbKeepData.Location = new System.Drawing.Point(128, 242);
            this.cbKeepData.Name = "cbKeepData";
            this.cbKeepData.Size = new System.Drawing.Size(120, 21);
            this.cbKeepData.TabIndex = 5;
            // 
            // chkStartImmediatly
            // 
            this.chkStartImmediatly.AutoSize = true;
            this.chkStartImmediatly.Location = new System.Drawing.Point(128, 272);
            this.chkStartImmediatly.Name = "chkStartImmediatly";
            this.chkStartImmediatly.Size = new System.Drawing.Size(108, 17);
            this.chkStartImmediatly.TabIndex = 6;
            this.chkStartImmediatly.Text = "Start immediately";
            this.chkStartImmediatly.UseVisualStyleBackColor = true;
            // 
            // butOK
            // 
            this.butOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butOK.Location = new System.Drawing.Point(196, 302);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 7;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(277, 302);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 8;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // FrmConnection
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(360, 334);
            this.Controls.Add(this.rbTCPServer);
            this.Controls.Add(this.rbWebSite);
            this.Controls.Add(this.gbTCPServer);
            this.Controls.Add(this.gbWebSite);
            this.Controls.Add(this.lblKeepData);
            this.Controls.Add(this.cbKeepData);
            this.Controls.Add(this.chkStartImmediatly);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConnection";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.gbTCPServer.ResumeLayout(false);
            this.gbTCPServer.PerformLayout();
            this.gbWebSite.ResumeLayout(false);
            this.gbWebSite.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        RadioButton rbTCPServer;
        RadioButton rbWebSite;
        GroupBox gbTCPServer;
        Label lblSourcePort;
        TextBox txtSourcePort;
        Label lblDestinationHost;
        TextBox txtDestinationHost;
        Label lblDestinationPort;
        TextBox txtDestinationPort;
        GroupBox gbWebSite;
        Label lblUrl;
        TextBox txtUrl;
        CheckBox chkDisableWebCache;
        Label lblKeepData;
        ComboBox cbKeepData;
        CheckBox chkStartImmediatly;
        Button butOK;
        Button butCancel;

        /// <summary>
        /// Empty because FrmBase's constructor has already run DoInitializeComponent, so the
        /// controls exist and hold the options before this body starts.
        /// </summary>
        public FrmConnection()
        {
        }

        /// <summary>
        /// Loads the profile from the options. The keep data items follow the KeepData order.
        /// </summary>
        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            InitializeComponent();
            rbTCPServer.Checked = Core.Options.ProfileType == ProfileType.TCPServer;
            rbWebSite.Checked = Core.Options.ProfileType == ProfileType.WebSite;
            txtSourcePort.Text = Core.Options.SourcePort.ToString();
            txtDestinationHost.Text = Core.Options.DestinationIP;
            txtDestinationPort.Text = Core.Options.DestinationPort.ToString();
            txtUrl.Text = Core.Options.Url;
            chkDisableWebCache.Checked = Core.Options.DisableWebCache;
            cbKeepData.SelectedIndex = (int)Core.Options.CurrentKeepData;
            chkStartImmediatly.Checked = Core.Options.StartImmediatly;
            SetControlStates();
        }

        /// <summary>
        /// Only rbTCPServer's handler calls this, which is enough: checking rbWebSite unchecks
        /// rbTCPServer in the same container and raises its CheckedChanged too.
        /// </summary>
        private void SetControlStates()
        {
            gbTCPServer.Enabled = rbTCPServer.Checked;
            gbWebSite.Enabled = rbWebSite.Checked;
        }

        /// <summary>
        /// Accepts surrounding spaces and the range 1 to IPEndPoint.MaxPort (65535): " 8080 " gives
        /// 8080, while "0", "70000" or "abc" fail.
        /// </summary>
        private static bool TryGetPort(string aText, out int aPort)
        {
            return int.TryParse(aText.Trim(), out aPort) && aPort >= 1 && aPort <= IPEndPoint.MaxPort;
        }

        /// <summary>
        /// Only the fields of the chosen profile are checked and stored; the others keep their
        /// stored values.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            int lSourcePort = 0;
            int lDestinationPort = 0;
            Uri lUri = null;
            string lError = null;

            if (rbTCPServer.Checked)
            {
                // Checks stop at the first failure. Uri.CheckHostName accepts a DNS name or
                // IPv4/IPv6 text and returns Unknown for empty text.
                if (!TryGetPort(txtSourcePort.Text, out lSourcePort))
                    lError = "Invalid source port, it must be between 1 and 65535!";
                else if (Uri.CheckHostName(txtDestinationHost.Text.Trim()) == UriHostNameType.Unknown)
                    lError = "Invalid destination host!";
                else if (!TryGetPort(txtDestinationPort.Text, out lDestinationPort))
                    lError = "Invalid destination port, it must be between 1 and 65535!";
            }
            else if (!Uri.TryCreate(txtUrl.Text.Trim(), UriKind.Absolute, out lUri) || lUri.Scheme != Uri.UriSchemeHttp)
            {
                // A text without a scheme, or an https address, fails here.
                lError = "Invalid web site URL, it must be an absolute http address (http://host/...)!";
            }

            // butOK has no DialogResult of its own: under Mono a button's DialogResult closes the
            // dialog before Click runs, so resetting it to None here would not keep it open.
            if (lError != null)
            {
                GuiHelper.ShowValidationMessage(lError);
                DialogResult = DialogResult.None;
                return;
            }

            if (rbTCPServer.Checked)
            {
                Core.Options.ProfileType = ProfileType.TCPServer;
                Core.Options.SourcePort = lSourcePort;
                Core.Options.DestinationIP = txtDestinationHost.Text.Trim();
                Core.Options.DestinationPort = lDestinationPort;
            }
            else
            {
                Core.Options.ProfileType = ProfileType.WebSite;
                Core.Options.Url = txtUrl.Text.Trim();
                Core.Options.DisableWebCache = chkDisableWebCache.Checked;
            }
            // The index maps straight onto KeepData (0 All, 1 Header, 2 None), so the items must
            // stay in that order.
            Core.Options.CurrentKeepData = (KeepData)cbKeepData.SelectedIndex;
            Core.Options.StartImmediatly = chkStartImmediatly.Checked;
            // Set after every option is written, so the dialog closes with OK only once valid
            // values are stored.
            DialogResult = DialogResult.OK;
        }

        private void rbTCPServer_CheckedChanged(object sender, EventArgs e)
        {
            SetControlStates();
        }
    }
}
