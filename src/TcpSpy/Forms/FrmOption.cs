/*
 * Edits the shared Core.Options in a tabbed dialog. DoInitializeComponent builds the layout and
 * copies each option into its control, showing the XML indent and hex-size settings only in the
 * pro edition. OK checks the log filename's folder, makes a bare name absolute, writes every
 * control back to Core.Options and sets DialogResult to OK. Cancel closes through its designer
 * DialogResult with nothing written. The browse button only fills the filename box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Forms
{
    public class FrmOption : FrmBase
    {
        private void InitializeComponent()
        {
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chkShowMemUsage = new System.Windows.Forms.CheckBox();
            this.chkForceGarbageCollectOnClear = new System.Windows.Forms.CheckBox();
            this.butSelectFilename = new System.Windows.Forms.Button();
            this.txtOutputFileName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkFlattenWebMethod = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.neMaxConnection = new System.Windows.Forms.NumericUpDown();
            this.chkWordWrap = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpInspector = new System.Windows.Forms.TabPage();
            this.lblHexViewBytes = new System.Windows.Forms.Label();
            this.nudHexSize = new System.Windows.Forms.NumericUpDown();
            this.lblHexView = new System.Windows.Forms.Label();
            this.nudXmlIndent = new System.Windows.Forms.NumericUpDown();
            this.lblXmlIndent = new System.Windows.Forms.Label();
            this.lblEncoding = new System.Windows.Forms.Label();
            this.cbEncoding = new System.Windows.Forms.ComboBox();
            this.butCancel = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.chkCheckForUpdateAtStartup = new System.Windows.Forms.CheckBox();
            this.tpGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.neMaxConnection)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tpInspector.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHexSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudXmlIndent)).BeginInit();
            this.SuspendLayout();
            // 
            // tpGeneral
            // 
            this.tpGeneral.Controls.Add(this.chkFlattenWebMethod);
            this.tpGeneral.Controls.Add(this.chkCheckForUpdateAtStartup);
            this.tpGeneral.Controls.Add(this.label4);
            this.tpGeneral.Controls.Add(this.label3);
            this.tpGeneral.Controls.Add(this.chkShowMemUsage);
            this.tpGeneral.Controls.Add(this.chkForceGarbageCollectOnClear);
            this.tpGeneral.Controls.Add(this.butSelectFilename);
            this.tpGeneral.Controls.Add(this.txtOutputFileName);
            this.tpGeneral.Controls.Add(this.label2);
            this.tpGeneral.Controls.Add(this.label1);
            this.tpGeneral.Controls.Add(this.neMaxConnection);
            this.tpGeneral.Location = new System.Drawing.Point(4, 22);
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tpGeneral.Size = new System.Drawing.Size(459, 224);
            this.tpGeneral.TabIndex = 1;
            this.tpGeneral.Text = "General";
            this.tpGeneral.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(165, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Short: GetData";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(165, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(197, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Long: http://www.tempuri.org/GetData";
            // 
            // chkShowMemUsage
            // 
            this.chkShowMemUsage.Location = new System.Drawing.Point(128, 152);
            this.chkShowMemUsage.Name = "chkShowMemUsage";
            this.chkShowMemUsage.Size = new System.Drawing.Size(190, 25);
            this.chkShowMemUsage.TabIndex = 9;
            this.chkShowMemUsage.Text = "Show memory usage in status bar";
            this.chkShowMemUsage.UseVisualStyleBackColor = true;
            // 
            // chkForceGarbageCollectOnClear
            // 
            this.chkForceGarbageCollectOnClear.Location = new System.Drawing.Point(128, 131);
            this.chkForceGarbageCollectOnClear.Name = "chkForceGarbageCollectOnClear";
            this.chkForceGarbageCollectOnClear.Size = new System.Drawing.Size(185, 25);
            this.chkForceGarbageCollectOnClear.TabIndex = 8;
            this.chkForceGarbageCollectOnClear.Text = "Force Garbage Collect on clear";
            this.chkForceGarbageCollectOnClear.UseVisualStyleBackColor = true;
            // 
            // butSelectFilename
            // 
            this.butSelectFilename.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.butSelectFilename.Location = new System.Drawing.Point(408, 86);
            this.butSelectFilename.Name = "butSelectFilename";
            this.butSelectFilename.Size = new System.Drawing.Size(29, 23);
            this.butSelectFilename.TabIndex = 7;
            this.butSelectFilename.Text = "...";
            this.butSelectFilename.UseVisualStyleBackColor = true;
            this.butSelectFilename.Click += new System.EventHandler(this.butSelectFilename_Click);
            // 
            // txtOutputFileName
            // 
            this.txtOutputFileName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtOutputFileName.Location = new System.Drawing.Point(128, 86);
            this.txtOutputFileName.Name = "txtOutputFileName";
            this.txtOutputFileName.Size = new System.Drawing.Size(273, 21);
            this.txtOutputFileName.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Log filename";
            // 
            // chkFlattenWebMethod
            // 
            this.chkFlattenWebMethod.Location = new System.Drawing.Point(14, 42);
            this.chkFlattenWebMethod.Name = "chkFlattenWebMethod";
            this.chkFlattenWebMethod.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkFlattenWebMethod.Size = new System.Drawing.Size(131, 23);
            this.chkFlattenWebMethod.TabIndex = 2;
            this.chkFlattenWebMethod.Text = "Shorten Web Method";
            this.chkFlattenWebMethod.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkFlattenWebMethod.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 187);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Max connection";
            this.label1.Visible = false;
            // 
            // neMaxConnection
            // 
            this.neMaxConnection.Location = new System.Drawing.Point(128, 183);
            this.neMaxConnection.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.neMaxConnection.Name = "neMaxConnection";
            this.neMaxConnection.Size = new System.Drawing.Size(73, 21);
            this.neMaxConnection.TabIndex = 1;
            this.neMaxConnection.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.neMaxConnection.Visible = false;
            // 
            // chkWordWrap
            // 
            this.chkWordWrap.AutoSize = true;
            this.chkWordWrap.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkWordWrap.Location = new System.Drawing.Point(242, 21);
            this.chkWordWrap.Name = "chkWordWrap";
            this.chkWordWrap.Size = new System.Drawing.Size(162, 17);
            this.chkWordWrap.TabIndex = 7;
            this.chkWordWrap.Text = "Word wrap in inspector view";
            this.chkWordWrap.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpGeneral);
            this.tabControl1.Controls.Add(this.tpInspector);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(467, 250);
            this.tabControl1.TabIndex = 0;
            // 
            // tpInspector
            // 
            this.tpInspector.Controls.Add(this.lblHexViewBytes);
            this.tpInspector.Controls.Add(this.nudHexSize);
            this.tpInspector.Controls.Add(this.lblHexView);
            this.tpInspector.Controls.Add(this.nudXmlIndent);
            this.tpInspector.Controls.Add(this.lblXmlIndent);
            this.tpInspector.Controls.Add(this.lblEncoding);
            this.tpInspector.Controls.Add(this.cbEncoding);
            this.tpInspector.Controls.Add(this.chkWordWrap);
            this.tpInspector.Location = new System.Drawing.Point(4, 22);
            this.tpInspector.Name = "tpInspector";
            this.tpInspector.Padding = new System.Windows.Forms.Padding(3);
            this.tpInspector.Size = new System.Drawing.Size(459, 224);
            this.tpInspector.TabIndex = 2;
            this.tpInspector.Text = "Inspectors";
            this.tpInspector.UseVisualStyleBackColor = true;
            // 
            // lblHexViewBytes
            // 
            this.lblHexViewBytes.AutoSize = true;
            this.lblHexViewBytes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblHexViewBytes.Location = new System.Drawing.Point(180, 95);
            this.lblHexViewBytes.Name = "lblHexViewBytes";
            this.lblHexViewBytes.Size = new System.Drawing.Size(34, 13);
            this.lblHexViewBytes.TabIndex = 6;
            this.lblHexViewBytes.Text = "bytes";
            // 
            // nudHexSize
            // 
            this.nudHexSize.Location = new System.Drawing.Point(101, 87);
            this.nudHexSize.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudHexSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudHexSize.Name = "nudHexSize";
            this.nudHexSize.Size = new System.Drawing.Size(73, 21);
            this.nudHexSize.TabIndex = 5;
            this.nudHexSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblHexView
            // 
            this.lblHexView.AutoSize = true;
            this.lblHexView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblHexView.Location = new System.Drawing.Point(14, 92);
            this.lblHexView.Name = "lblHexView";
            this.lblHexView.Size = new System.Drawing.Size(72, 13);
            this.lblHexView.TabIndex = 4;
            this.lblHexView.Text = "Hex view size";
            // 
            // nudXmlIndent
            // 
            this.nudXmlIndent.Location = new System.Drawing.Point(101, 51);
            this.nudXmlIndent.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.nudXmlIndent.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudXmlIndent.Name = "nudXmlIndent";
            this.nudXmlIndent.Size = new System.Drawing.Size(73, 21);
            this.nudXmlIndent.TabIndex = 3;
            this.nudXmlIndent.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblXmlIndent
            // 
            this.lblXmlIndent.AutoSize = true;
            this.lblXmlIndent.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblXmlIndent.Location = new System.Drawing.Point(14, 56);
            this.lblXmlIndent.Name = "lblXmlIndent";
            this.lblXmlIndent.Size = new System.Drawing.Size(80, 13);
            this.lblXmlIndent.TabIndex = 2;
            this.lblXmlIndent.Text = "Xml indentation";
            // 
            // lblEncoding
            // 
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblEncoding.Location = new System.Drawing.Point(14, 21);
            this.lblEncoding.Name = "lblEncoding";
            this.lblEncoding.Size = new System.Drawing.Size(50, 13);
            this.lblEncoding.TabIndex = 0;
            this.lblEncoding.Text = "Encoding";
            // 
            // cbEncoding
            // 
            this.cbEncoding.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.cbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEncoding.FormattingEnabled = true;
            this.cbEncoding.Items.AddRange(new object[] {
            "Default",
            "ASCII",
            "BigEndianUnicode",
            "Unicode",
            "UTF8",
            "UTF7",
            "UTF32"});
            this.cbEncoding.Location = new System.Drawing.Point(101, 18);
            this.cbEncoding.Name = "cbEncoding";
            this.cbEncoding.Size = new System.Drawing.Size(95, 21);
            this.cbEncoding.TabIndex = 1;
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(397, 264);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 2;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // butOK
            // 
            this.butOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butOK.Location = new System.Drawing.Point(316, 264);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 1;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // chkCheckForUpdateAtStartup
            // 
            this.chkCheckForUpdateAtStartup.Location = new System.Drawing.Point(17, 9);
            this.chkCheckForUpdateAtStartup.Name = "chkCheckForUpdateAtStartup";
            this.chkCheckForUpdateAtStartup.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkCheckForUpdateAtStartup.Size = new System.Drawing.Size(128, 31);
            this.chkCheckForUpdateAtStartup.TabIndex = 10;
            this.chkCheckForUpdateAtStartup.Text = "Check for update at startup";
            this.chkCheckForUpdateAtStartup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkCheckForUpdateAtStartup.UseVisualStyleBackColor = true;
            // 
            // FrmOption
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(482, 293);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.tabControl1);
            this.Name = "FrmOption";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.tpGeneral.ResumeLayout(false);
            this.tpGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.neMaxConnection)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tpInspector.ResumeLayout(false);
            this.tpInspector.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudHexSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudXmlIndent)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        
        TabPage tpGeneral;
        NumericUpDown neMaxConnection;
        TabControl tabControl1;
        Button butSelectFilename;
        TextBox txtOutputFileName;
        Label label2;
        CheckBox chkFlattenWebMethod;
        Label label1;
        Button butCancel;
        Button butOK;
        CheckBox chkForceGarbageCollectOnClear;
        CheckBox chkShowMemUsage;
        Label label4;
        Label label3;
        CheckBox chkWordWrap;
        TabPage tpInspector;
        NumericUpDown nudXmlIndent;
        Label lblXmlIndent;
        Label lblEncoding;
        internal ComboBox cbEncoding;
        Label lblHexViewBytes;
        NumericUpDown nudHexSize;
        Label lblHexView;
        CheckBox chkCheckForUpdateAtStartup;

        public FrmOption()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads the stored options into the controls. Each numeric Value must fall within its
        /// control's range (XML indent 1 to 16, hex size 1 to 100000, max connection 1 to 100),
        /// or the assignment throws. The stored encoding string must match a list item exactly; an
        /// unmatched one gets index -1 and leaves nothing selected.
        /// </summary>
        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            InitializeComponent();
            chkCheckForUpdateAtStartup.Checked = Core.Options.CheckForUpdateAtStartup;
            chkFlattenWebMethod.Checked = Core.Options.FlattenWebMethodName;
            neMaxConnection.Value = Core.Options.MaxConnection;
            txtOutputFileName.Text = Core.Options.OutputFileName;
            chkForceGarbageCollectOnClear.Checked = Core.Options.ForceGCOnClear;
            chkShowMemUsage.Checked = Core.Options.ShowMemUsage;
            cbEncoding.SelectedIndex = cbEncoding.Items.IndexOf(Daldevel.TcpSpy.Manager.Core.Options.CurrentEncodingString);
            chkWordWrap.Checked = Core.Options.WordWrap;
            nudXmlIndent.Value = Core.Options.XmlIndentation;
            nudHexSize.Value = Core.Options.HexSize;

            this.nudXmlIndent.Visible = Core.IsProEdition;
            this.nudHexSize.Visible = Core.IsProEdition;
            this.lblHexView.Visible = Core.IsProEdition;
            this.lblHexViewBytes.Visible = Core.IsProEdition;
            this.lblXmlIndent.Visible = Core.IsProEdition;
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            String path = null;
            try
            {
                // A bare name such as "log.xml" yields an empty folder, which is accepted; a root
                // such as "C:\" yields null.
                path = Path.GetDirectoryName(txtOutputFileName.Text);
            }
            catch (ArgumentException)
            {
                // An empty name, or one with characters a path can't hold, has no folder: path
                // stays null and the name is refused below.
            }
            // The name is refused when the box is empty, when the folder is null, or when a named
            // folder doesn't exist, as with "logs\a.xml" when logs is missing.
            if (String.IsNullOrEmpty(txtOutputFileName.Text) || path == null ||
                (!String.IsNullOrEmpty(path) && !Directory.Exists(path)))
            {
                GuiHelper.ShowValidationMessage("Invalid log filename directory!");
                // butOK has no DialogResult: under Mono it would close the dialog before this
                // runs. OK is set below once the input is valid.
                DialogResult = DialogResult.None;
                return;
            }

            // An empty folder means a bare name, which is joined to the current directory, so
            // "log.xml" is stored as a full path.
            if (String.IsNullOrEmpty(path))
            {
                txtOutputFileName.Text = Path.Combine(Directory.GetCurrentDirectory(), txtOutputFileName.Text);
            }

            Core.Options.OutputFileName = txtOutputFileName.Text;
            Core.Options.CheckForUpdateAtStartup = chkCheckForUpdateAtStartup.Checked;
            Core.Options.FlattenWebMethodName = chkFlattenWebMethod.Checked;
            // These casts can't overflow, because each control's range fits in an int.
            Core.Options.MaxConnection = (int)neMaxConnection.Value;
            Core.Options.ForceGCOnClear = chkForceGarbageCollectOnClear.Checked;
            Core.Options.ShowMemUsage = chkShowMemUsage.Checked;
            // The list is drop-down only, so Text is the selected item's name, or empty when
            // nothing is selected.
            Core.Options.CurrentEncodingString = cbEncoding.Text;
            Core.Options.WordWrap = chkWordWrap.Checked;
            Core.Options.XmlIndentation = (int)nudXmlIndent.Value;
            Core.Options.HexSize = (int)nudHexSize.Value;
            DialogResult = DialogResult.OK;
        }

        private void butSelectFilename_Click(object sender, EventArgs e)
        {
            string fileName = GuiHelper.SaveFile("Session (*.xml)|*.xml|All files (*.*)|*.*", txtOutputFileName.Text);
            // An empty or null result leaves the current name in place.
            if (!String.IsNullOrEmpty(fileName))
            {
                txtOutputFileName.Text = fileName;
            }
        }
    }
}
