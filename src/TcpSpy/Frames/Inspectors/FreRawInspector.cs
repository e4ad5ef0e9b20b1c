/*
 * Shows a connection's captured request and response bytes as text in two read-only boxes, one
 * above the other in a split view, decoded with the encoding chosen in the options.
 * LoadConnectionView empties both boxes when there is no connection and shows the base class's
 * not-available text when the connection did not keep all its data. Otherwise it passes the
 * connection to ShowData, which a subclass can override.
 */
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Frames.Inspectors
{
    /// <summary>
    /// The request bytes (bytes in) above the response bytes (bytes out), headers included, as
    /// text in the current encoding. Also shows a single request in the Details tab.
    /// </summary>
    public class FreRawInspector : FreBaseInspector
    {
        private SplitContainer splitContainer;
        /// <summary>
        /// Protected so that an override of ShowData can fill them.
        /// </summary>
        protected TextBox txtReceived;
        protected TextBox txtSent;

        public FreRawInspector()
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

            // With no connection, both boxes are emptied rather than given the not-available text.
            if (aConnectionView == null)
            {
                txtReceived.Text = "";
                txtSent.Text = "";
                return;
            }

            // Header keeps only the headers and None keeps nothing, so under either mode the bytes
            // would be incomplete.
            if (aConnectionView.KeepData != KeepData.All)
            {
                txtReceived.Text = DATA_NOT_AVAILABLE;
                txtSent.Text = DATA_NOT_AVAILABLE;
                return;
            }

            ShowData(aConnectionView);
        }

        /// <summary>
        /// The bytes are read as captured so far, so an open connection shows too.
        /// </summary>
        protected virtual void ShowData(ConnectionView aConnectionView)
        {
            txtReceived.Text = Core.Options.CurrentEncoding.GetString(BusinessHelper.GetData(aConnectionView.ReceivedData, 0, 0));
            txtSent.Text = Core.Options.CurrentEncoding.GetString(BusinessHelper.GetData(aConnectionView.SentData, 0, 0));
        }

        public override void SetControlStates()
        {
            base.SetControlStates();
            // This is read again each time the states are refreshed, so a changed option takes
            // effect without reloading the data.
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
            this.txtReceived.Multiline = true;
            this.txtReceived.Name = "txtReceived";
            this.txtReceived.ReadOnly = true;
            this.txtReceived.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtReceived.TabIndex = 0;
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
            // FreRawInspector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Name = "FreRawInspector";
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
