/*
 * Edits a ProfileSession's name and, unless opened in properties mode, its file name. The
 * constructor copies both values into the fields and, in properties mode, hides the file row and
 * shrinks the window. OK checks the file name and writes the values to the session. It then sets
 * DialogResult.OK itself, and a failed check resets it to None so the dialog stays open.
 */
using System;
using System.Windows.Forms;

using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Helpers;

namespace Daldevel.TcpSpy.Forms
{
    /// <summary>
    /// Name and file name of a session (save as), or only its name (properties). OK writes them to
    /// the session; Cancel leaves it as it was.
    /// </summary>
    public class FrmSession : FrmBase
    {
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.butSelectFileName = new System.Windows.Forms.Button();
            this.butOK = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 17);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(34, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(80, 14);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(288, 21);
            this.txtName.TabIndex = 1;
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(12, 46);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(49, 13);
            this.lblFileName.TabIndex = 2;
            this.lblFileName.Text = "Filename";
            // 
            // txtFileName
            // 
            this.txtFileName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtFileName.Location = new System.Drawing.Point(80, 43);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(253, 21);
            this.txtFileName.TabIndex = 3;
            // 
            // butSelectFileName
            // 
            this.butSelectFileName.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.butSelectFileName.Location = new System.Drawing.Point(339, 42);
            this.butSelectFileName.Name = "butSelectFileName";
            this.butSelectFileName.Size = new System.Drawing.Size(29, 23);
            this.butSelectFileName.TabIndex = 4;
            this.butSelectFileName.Text = "...";
            this.butSelectFileName.UseVisualStyleBackColor = true;
            this.butSelectFileName.Click += new System.EventHandler(this.butSelectFileName_Click);
            // 
            // butOK
            // 
            this.butOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butOK.Location = new System.Drawing.Point(212, 80);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 5;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(293, 80);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 6;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // FrmSession
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(380, 112);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.butSelectFileName);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSession";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        Label lblName;
        TextBox txtName;
        Label lblFileName;
        TextBox txtFileName;
        Button butSelectFileName;
        Button butOK;
        Button butCancel;

        private ProfileSession fSession;
        /// <summary>
        /// True hides the file name row and skips both its check and its write-back.
        /// </summary>
        private bool fProperties;

        /// <summary>
        /// With aProperties only the name is shown and edited; otherwise OK also requires a file
        /// name, which FrmMain then saves to.
        /// </summary>
        public FrmSession(ProfileSession aSession, bool aProperties = false)
        {
            fSession = aSession;
            fProperties = aProperties;
            txtName.Text = aSession.Name;
            txtFileName.Text = aSession.FileName;

            // 29 is the row pitch: the name box sits at y 14 and the file box at y 43, so the
            // 112-pixel client height becomes 83.
            if (aProperties)
            {
                lblFileName.Visible = false;
                txtFileName.Visible = false;
                butSelectFileName.Visible = false;
                // The bottom-anchored buttons move up into the file name row.
                ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height - 29);
            }
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            InitializeComponent();
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            // As in FrmConnection, butOK has no DialogResult so that a refusal keeps the dialog
            // open under Mono.
            if (!fProperties && String.IsNullOrEmpty(txtFileName.Text.Trim()))
            {
                // An empty or whitespace-only entry such as "  " fails the check after Trim.
                GuiHelper.ShowValidationMessage("Please enter a filename!");
                DialogResult = DialogResult.None;
                return;
            }

            // The name is stored as typed, untrimmed, unlike the file name.
            fSession.Name = txtName.Text;
            if (!fProperties)
                fSession.FileName = txtFileName.Text.Trim();
            DialogResult = DialogResult.OK;
        }

        private void butSelectFileName_Click(object sender, EventArgs e)
        {
            string lFileName = GuiHelper.SaveFile(Consts.SESSION_FILTER, txtFileName.Text);
            if (!String.IsNullOrEmpty(lFileName))
            {
                txtFileName.Text = lFileName;
            }
        }
    }
}
