/*
 * Edits the registration name and serial held in Core.Options. The text boxes are filled from the
 * options during set-up and written back trimmed on OK. Nothing is validated or saved here, and
 * the trial hint is built from constants.
 */
using System;
using System.Windows.Forms;

using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Forms
{
    /// <summary>
    /// Registration name and serial. OK stores them in the options; Core.RegisterVersion then
    /// checks them and saves the options.
    /// </summary>
    public class FrmRegistration : FrmBase
    {
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblSerial = new System.Windows.Forms.Label();
            this.txtSerial = new System.Windows.Forms.TextBox();
            this.lblTrial = new System.Windows.Forms.Label();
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
            this.txtName.Location = new System.Drawing.Point(80, 14);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(288, 21);
            this.txtName.TabIndex = 1;
            // 
            // lblSerial
            // 
            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new System.Drawing.Point(12, 46);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(35, 13);
            this.lblSerial.TabIndex = 2;
            this.lblSerial.Text = "Serial";
            // 
            // txtSerial
            // 
            this.txtSerial.Location = new System.Drawing.Point(80, 43);
            this.txtSerial.Name = "txtSerial";
            this.txtSerial.Size = new System.Drawing.Size(288, 21);
            this.txtSerial.TabIndex = 3;
            // 
            // lblTrial
            // 
            this.lblTrial.AutoSize = true;
            this.lblTrial.Location = new System.Drawing.Point(77, 70);
            this.lblTrial.Name = "lblTrial";
            this.lblTrial.Size = new System.Drawing.Size(230, 13);
            this.lblTrial.TabIndex = 4;
            this.lblTrial.Text = String.Format("Serial \"{0}\" for a {1} days trial.", Consts.LICENSE_TRIAL, Consts.LICENSE_TRIAL_DAYS);
            // 
            // butOK
            // 
            this.butOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOK.Location = new System.Drawing.Point(212, 96);
            this.butOK.Name = "butOK";
            this.butOK.Size = new System.Drawing.Size(75, 23);
            this.butOK.TabIndex = 5;
            this.butOK.Text = "OK";
            this.butOK.UseVisualStyleBackColor = true;
            this.butOK.Click += new System.EventHandler(this.butOK_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(293, 96);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 6;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // FrmRegistration
            // 
            this.AcceptButton = this.butOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(380, 130);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblSerial);
            this.Controls.Add(this.txtSerial);
            this.Controls.Add(this.lblTrial);
            this.Controls.Add(this.butOK);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRegistration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        Label lblName;
        TextBox txtName;
        Label lblSerial;
        TextBox txtSerial;
        Label lblTrial;
        Button butOK;
        Button butCancel;

        public FrmRegistration()
        {
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            InitializeComponent();
            txtName.Text = Core.Options.RegistrationName;
            txtSerial.Text = Core.Options.RegistrationSerial;
        }

        /// <summary>
        /// Runs before the dialog closes through butOK's DialogResult; Cancel has no handler, so
        /// the options stay untouched.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            Core.Options.RegistrationName = txtName.Text.Trim();
            Core.Options.RegistrationSerial = txtSerial.Text.Trim();
        }
    }
}
