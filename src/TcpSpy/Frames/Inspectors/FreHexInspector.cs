using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Frames.Inspectors
{
    /// <summary>
    /// Hex dump of the request bytes (bytes in) above the response bytes (bytes out), each cut to
    /// Options.HexSize bytes.
    /// </summary>
    public class FreHexInspector : FreBaseInspector
    {
        private SplitContainer splitContainer;
        private TextBox txtReceived;
        private TextBox txtSent;

        public FreHexInspector()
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
                txtReceived.Text = "";
                txtSent.Text = "";
                return;
            }

            if (aConnectionView.KeepData != KeepData.All)
            {
                txtReceived.Text = DATA_NOT_AVAILABLE;
                txtSent.Text = DATA_NOT_AVAILABLE;
                return;
            }

            txtReceived.Text = BusinessHelper.BytesToHexString(BusinessHelper.GetData(aConnectionView.ReceivedData, 0, 0), Core.Options.HexSize);
            txtSent.Text = BusinessHelper.BytesToHexString(BusinessHelper.GetData(aConnectionView.SentData, 0, 0), Core.Options.HexSize);
        }

        public override void SetControlStates()
        {
            base.SetControlStates();
            txtReceived.WordWrap = Core.Options.WordWrap;
            txtSent.WordWrap = Core.Options.WordWrap;
        }

        private void InitializeComponent()
        {
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.txtReceived = new System.Windows.Forms.TextBox();
            this.txtSent = new System.Windows.Forms.TextBox();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.txtReceived);
            this.splitContainer.Panel2.Controls.Add(this.txtSent);
            this.splitContainer.Size = new System.Drawing.Size(423, 329);
            this.splitContainer.SplitterDistance = 160;
            this.splitContainer.TabIndex = 0;
            // 
            // txtReceived
            // 
            this.txtReceived.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtReceived.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.txtReceived.Multiline = true;
            this.txtReceived.Name = "txtReceived";
            this.txtReceived.ReadOnly = true;
            this.txtReceived.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtReceived.TabIndex = 0;
            // 
            // txtSent
            // 
            this.txtSent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSent.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.txtSent.Multiline = true;
            this.txtSent.Name = "txtSent";
            this.txtSent.ReadOnly = true;
            this.txtSent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSent.TabIndex = 0;
            // 
            // FreHexInspector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "FreHexInspector";
            this.Size = new System.Drawing.Size(423, 329);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
