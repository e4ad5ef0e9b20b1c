/*
 * Shows a request and its response in two read-only, non-wrapping text boxes stacked in a
 * horizontal split, with one Close button serving as both accept and cancel button.
 */
using System.Windows.Forms;

namespace Daldevel.TcpSpy.Forms
{
    /// <summary>
    /// Shows a resent request and the server's answer, read-only.
    /// </summary>
    public class FrmRawData : FrmBase
    {
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblRequest = new System.Windows.Forms.Label();
            this.txtRequest = new System.Windows.Forms.TextBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.butClose = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(8, 8);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.txtRequest);
            this.splitContainer1.Panel1.Controls.Add(this.lblRequest);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtResult);
            this.splitContainer1.Panel2.Controls.Add(this.lblResult);
            this.splitContainer1.Size = new System.Drawing.Size(576, 416);
            this.splitContainer1.SplitterDistance = 205;
            this.splitContainer1.TabIndex = 1;
            // 
            // lblRequest
            // 
            this.lblRequest.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblRequest.Name = "lblRequest";
            this.lblRequest.Size = new System.Drawing.Size(576, 18);
            this.lblRequest.TabIndex = 0;
            this.lblRequest.Text = "Request";
            // 
            // txtRequest
            // 
            this.txtRequest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRequest.Multiline = true;
            this.txtRequest.Name = "txtRequest";
            this.txtRequest.ReadOnly = true;
            this.txtRequest.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtRequest.TabIndex = 1;
            this.txtRequest.WordWrap = false;
            // 
            // lblResult
            // 
            this.lblResult.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(576, 18);
            this.lblResult.TabIndex = 0;
            this.lblResult.Text = "Response";
            // 
            // txtResult
            // 
            this.txtResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtResult.TabIndex = 1;
            this.txtResult.WordWrap = false;
            // 
            // butClose
            // 
            this.butClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butClose.Location = new System.Drawing.Point(509, 432);
            this.butClose.Name = "butClose";
            this.butClose.Size = new System.Drawing.Size(75, 23);
            this.butClose.TabIndex = 0;
            this.butClose.Text = "Close";
            this.butClose.UseVisualStyleBackColor = true;
            // 
            // FrmRawData
            // 
            this.AcceptButton = this.butClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butClose;
            this.ClientSize = new System.Drawing.Size(592, 463);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.butClose);
            this.Name = "FrmRawData";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        SplitContainer splitContainer1;
        Label lblRequest;
        TextBox txtRequest;
        Label lblResult;
        TextBox txtResult;
        Button butClose;

        /// <summary>
        /// The texts go into controls that must already exist, so DoInitializeComponent has to run
        /// before this body.
        /// </summary>
        public FrmRawData(string aRequest, string aResult)
        {
            txtRequest.Text = aRequest;
            txtResult.Text = aResult;
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            InitializeComponent();
        }
    }
}
