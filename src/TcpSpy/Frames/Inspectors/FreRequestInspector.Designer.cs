namespace Daldevel.TcpSpy.Frames.Inspectors
{
    partial class FreRequestInspector
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dvRequestDetails = new System.Windows.Forms.DataGridView();
            this.cmRequestDetails = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuRequestDetailsColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSepViewDetail = new System.Windows.Forms.ToolStripSeparator();
            this.mnuViewDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSepSave = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveReceivedData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveReceivedRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSaveSentData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSaveSentRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.FreRawInspector = new Daldevel.TcpSpy.Frames.Inspectors.FreRawInspector();
            this.bsRequestDetails = new System.Windows.Forms.BindingSource(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvRequestDetails)).BeginInit();
            this.cmRequestDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsRequestDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dvRequestDetails);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.FreRawInspector);
            this.splitContainer1.Size = new System.Drawing.Size(423, 329);
            this.splitContainer1.SplitterDistance = 128;
            this.splitContainer1.TabIndex = 0;
            // 
            // dvRequestDetails
            // 
            this.dvRequestDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dvRequestDetails.ContextMenuStrip = this.cmRequestDetails;
            this.dvRequestDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dvRequestDetails.Location = new System.Drawing.Point(0, 0);
            this.dvRequestDetails.Name = "dvRequestDetails";
            this.dvRequestDetails.Size = new System.Drawing.Size(423, 128);
            this.dvRequestDetails.TabIndex = 0;
            this.dvRequestDetails.CurrentCellChanged += new System.EventHandler(this.dvRequestDetails_CurrentCellChanged);
            this.dvRequestDetails.DoubleClick += new System.EventHandler(this.dvRequestDetails_DoubleClick);
            // 
            // cmRequestDetails
            // 
            this.cmRequestDetails.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRequestDetailsColumns,
            this.mnuSepViewDetail,
            this.mnuViewDetail,
            this.mnuSepSave,
            this.mnuSave});
            this.cmRequestDetails.Name = "cmConnectionView";
            this.cmRequestDetails.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmRequestDetails.Size = new System.Drawing.Size(153, 104);
            this.cmRequestDetails.Opening += new System.ComponentModel.CancelEventHandler(this.cmRequestDetails_Opening);
            // 
            // mnuRequestDetailsColumns
            // 
            this.mnuRequestDetailsColumns.Name = "mnuRequestDetailsColumns";
            this.mnuRequestDetailsColumns.Size = new System.Drawing.Size(152, 22);
            this.mnuRequestDetailsColumns.Text = "Columns";
            // 
            // mnuSepViewDetail
            // 
            this.mnuSepViewDetail.Name = "mnuSepViewDetail";
            this.mnuSepViewDetail.Size = new System.Drawing.Size(149, 6);
            // 
            // mnuViewDetail
            // 
            this.mnuViewDetail.Name = "mnuViewDetail";
            this.mnuViewDetail.Size = new System.Drawing.Size(152, 22);
            this.mnuViewDetail.Text = "View detail";
            this.mnuViewDetail.Click += new System.EventHandler(this.mnuViewDetails_Click);
            // 
            // mnuSepSave
            // 
            this.mnuSepSave.Name = "mnuSepSave";
            this.mnuSepSave.Size = new System.Drawing.Size(149, 6);
            this.mnuSepSave.Visible = false;
            // 
            // mnuSave
            // 
            this.mnuSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSaveReceivedData,
            this.mnuSaveReceivedRequest,
            this.toolStripSeparator5,
            this.mnuSaveSentData,
            this.mnuSaveSentRequest});
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Size = new System.Drawing.Size(152, 22);
            this.mnuSave.Text = "Save";
            this.mnuSave.Visible = false;
            // 
            // mnuSaveReceivedData
            // 
            this.mnuSaveReceivedData.Name = "mnuSaveReceivedData";
            this.mnuSaveReceivedData.Size = new System.Drawing.Size(191, 22);
            this.mnuSaveReceivedData.Text = "Bytes in data...";
            // 
            // mnuSaveReceivedRequest
            // 
            this.mnuSaveReceivedRequest.Name = "mnuSaveReceivedRequest";
            this.mnuSaveReceivedRequest.Size = new System.Drawing.Size(191, 22);
            this.mnuSaveReceivedRequest.Text = "Bytes in (request)...";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(188, 6);
            // 
            // mnuSaveSentData
            // 
            this.mnuSaveSentData.Name = "mnuSaveSentData";
            this.mnuSaveSentData.Size = new System.Drawing.Size(191, 22);
            this.mnuSaveSentData.Text = "Bytes out data...";
            // 
            // mnuSaveSentRequest
            // 
            this.mnuSaveSentRequest.Name = "mnuSaveSentRequest";
            this.mnuSaveSentRequest.Size = new System.Drawing.Size(191, 22);
            this.mnuSaveSentRequest.Text = "Bytes out (request)...";
            // 
            // FreRawInspector
            // 
            this.FreRawInspector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FreRawInspector.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreRawInspector.Location = new System.Drawing.Point(0, 0);
            this.FreRawInspector.Name = "FreRawInspector";
            this.FreRawInspector.Size = new System.Drawing.Size(423, 197);
            this.FreRawInspector.TabIndex = 0;
            // 
            // FreRequestInspector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "FreRequestInspector";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dvRequestDetails)).EndInit();
            this.cmRequestDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bsRequestDetails)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dvRequestDetails;
        private FreRawInspector FreRawInspector;
        private System.Windows.Forms.BindingSource bsRequestDetails;
        private System.Windows.Forms.ContextMenuStrip cmRequestDetails;
        private System.Windows.Forms.ToolStripMenuItem mnuRequestDetailsColumns;
        private System.Windows.Forms.ToolStripSeparator mnuSepViewDetail;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveReceivedData;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveReceivedRequest;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveSentData;
        private System.Windows.Forms.ToolStripMenuItem mnuSaveSentRequest;
        private System.Windows.Forms.ToolStripMenuItem mnuViewDetail;
        private System.Windows.Forms.ToolStripSeparator mnuSepSave;
    }
}
