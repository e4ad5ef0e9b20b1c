/*
 * Collects the program's messages in a read-only text box that shows only while the view is
 * Messages; LogMessage adds lines and Clear empties it.
 */
using System;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Frames
{
    /// <summary>
    /// The program's messages (server started and closed, errors, pause), one timestamped line
    /// each.
    /// </summary>
    public class FreMessages : FreBase
    {
        private TextBox txtMessages;

        public FreMessages()
        {
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            this.InitializeComponent();
        }

        public void Clear()
        {
            txtMessages.Clear();
        }

        /// <summary>
        /// AppendText keeps the last line in view.
        /// </summary>
        public void LogMessage(string aMessage)
        {
            // DateTime.Now is formatted in the current culture, and the CRLF ending starts each
            // message on its own line.
            txtMessages.AppendText(string.Format("{0} {1}\r\n", DateTime.Now, aMessage));
        }

        public override void SetControlStates()
        {
            this.Visible = Core.View == UIView.Messages;
        }

        private void InitializeComponent()
        {
            this.txtMessages = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // txtMessages
            // 
            this.txtMessages.BackColor = System.Drawing.SystemColors.Window;
            this.txtMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMessages.Multiline = true;
            this.txtMessages.Name = "txtMessages";
            this.txtMessages.ReadOnly = true;
            this.txtMessages.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMessages.TabIndex = 0;
            this.txtMessages.WordWrap = false;
            // 
            // FreMessages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtMessages);
            this.Name = "FreMessages";
            this.Size = new System.Drawing.Size(423, 329);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
