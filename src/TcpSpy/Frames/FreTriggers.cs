/*
 * Edits the trigger options: a checkbox, three limits and three colours, all read from
 * Core.Options by LoadOptions and written back by SaveOptions. Every change event of these
 * controls goes to Trigger_Changed, which stores the whole frame at once. The fLoading flag keeps
 * LoadOptions' own assignments from doing so.
 */
using System;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Frames
{
    /// <summary>
    /// Limits above which the inspectors colour a connection's bytes in, bytes out or duration,
    /// and the switch for the balloon tips shown while the window is minimized. A limit of 0 is
    /// off.
    /// </summary>
    public class FreTriggers : FreBase
    {
        private CheckBox chkEnableTriggers;
        private Label lblSent;
        private NumericUpDown nudSent;
        private Button butSentColor;
        private Label lblReceived;
        private NumericUpDown nudReceived;
        private Button butReceivedColor;
        private Label lblDuration;
        private NumericUpDown nudDuration;
        private Button butDurationColor;
        private ColorDialog colorDialog;
        /// <summary>
        /// Set while LoadOptions fills the controls, so their change events do not store them.
        /// </summary>
        private bool fLoading;

        public FreTriggers()
        {
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            this.InitializeComponent();
        }

        /// <summary>
        /// Each colour button writes its text in its colour, as the grid will, and opens the
        /// colour dialog on it. ForeColor takes any colour, even one with alpha 0 read from the
        /// options, where BackColor would throw.
        /// </summary>
        private void butColor_Click(object sender, EventArgs e)
        {
            // One handler serves all three colour buttons, so the button is taken from the sender.
            // The dialog opens on that button's current colour, and a cancel leaves everything
            // unchanged.
            Button lButton = (Button)sender;
            colorDialog.Color = lButton.ForeColor;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                lButton.ForeColor = colorDialog.Color;
                Trigger_Changed(sender, e);
            }
        }

        /// <summary>
        /// The grid reads the limits from the options while it paints, so a change is stored at
        /// once and shows at the grid's next refresh.
        /// </summary>
        private void Trigger_Changed(object sender, EventArgs e)
        {
            if (!fLoading)
            {
                // SaveOptions writes all seven values, not only the control that changed.
                SaveOptions();
            }
        }

        public override void LoadOptions()
        {
            // Without the flag, setting the checkbox would save at once while the limits and
            // colours still held their previous values, overwriting the rest of the stored
            // options.
            fLoading = true;
            try
            {
                chkEnableTriggers.Checked = Core.Options.EnableTriggers;
                // Each limit must lie between 0 and int.MaxValue, the range set in
                // InitializeComponent. NumericUpDown throws for a value outside it, and the
                // finally block still clears fLoading.
                nudSent.Value = Core.Options.SentDataTrigger;
                nudReceived.Value = Core.Options.ReceivedDataTrigger;
                nudDuration.Value = Core.Options.DurationTrigger;
                butSentColor.ForeColor = Core.Options.SentDataTriggerColor;
                butReceivedColor.ForeColor = Core.Options.ReceivedDataTriggerColor;
                butDurationColor.ForeColor = Core.Options.DurationTriggerColor;
            }
            finally
            {
                fLoading = false;
            }
        }

        public override void SaveOptions()
        {
            Core.Options.EnableTriggers = chkEnableTriggers.Checked;
            // The maximum of int.MaxValue keeps the cast to int within range.
            Core.Options.SentDataTrigger = (int)nudSent.Value;
            Core.Options.ReceivedDataTrigger = (int)nudReceived.Value;
            Core.Options.DurationTrigger = (int)nudDuration.Value;
            Core.Options.SentDataTriggerColor = butSentColor.ForeColor;
            Core.Options.ReceivedDataTriggerColor = butReceivedColor.ForeColor;
            Core.Options.DurationTriggerColor = butDurationColor.ForeColor;
        }

        public override void SetControlStates()
        {
            this.Visible = Core.View == UIView.Triggers;
        }

        private void InitializeComponent()
        {
            this.chkEnableTriggers = new System.Windows.Forms.CheckBox();
            this.lblSent = new System.Windows.Forms.Label();
            this.nudSent = new System.Windows.Forms.NumericUpDown();
            this.butSentColor = new System.Windows.Forms.Button();
            this.lblReceived = new System.Windows.Forms.Label();
            this.nudReceived = new System.Windows.Forms.NumericUpDown();
            this.butReceivedColor = new System.Windows.Forms.Button();
            this.lblDuration = new System.Windows.Forms.Label();
            this.nudDuration = new System.Windows.Forms.NumericUpDown();
            this.butDurationColor = new System.Windows.Forms.Button();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.nudSent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReceived)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDuration)).BeginInit();
            this.SuspendLayout();
            // 
            // chkEnableTriggers
            // 
            this.chkEnableTriggers.AutoSize = true;
            this.chkEnableTriggers.Location = new System.Drawing.Point(12, 12);
            this.chkEnableTriggers.Name = "chkEnableTriggers";
            this.chkEnableTriggers.Size = new System.Drawing.Size(250, 17);
            this.chkEnableTriggers.TabIndex = 0;
            this.chkEnableTriggers.Text = "Enable triggers (balloon tips when minimized)";
            this.chkEnableTriggers.UseVisualStyleBackColor = true;
            this.chkEnableTriggers.CheckedChanged += new System.EventHandler(this.Trigger_Changed);
            // 
            // lblSent
            // 
            this.lblSent.Location = new System.Drawing.Point(12, 44);
            this.lblSent.Name = "lblSent";
            this.lblSent.Size = new System.Drawing.Size(130, 21);
            this.lblSent.TabIndex = 1;
            this.lblSent.Text = "Bytes out (bytes):";
            this.lblSent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudSent
            // 
            this.nudSent.Location = new System.Drawing.Point(148, 44);
            this.nudSent.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudSent.Name = "nudSent";
            this.nudSent.Size = new System.Drawing.Size(100, 21);
            this.nudSent.TabIndex = 2;
            this.nudSent.ThousandsSeparator = true;
            this.nudSent.ValueChanged += new System.EventHandler(this.Trigger_Changed);
            // 
            // butSentColor
            // 
            this.butSentColor.Location = new System.Drawing.Point(254, 43);
            this.butSentColor.Name = "butSentColor";
            this.butSentColor.Size = new System.Drawing.Size(60, 23);
            this.butSentColor.TabIndex = 3;
            this.butSentColor.Text = "Color...";
            this.butSentColor.Click += new System.EventHandler(this.butColor_Click);
            // 
            // lblReceived
            // 
            this.lblReceived.Location = new System.Drawing.Point(12, 74);
            this.lblReceived.Name = "lblReceived";
            this.lblReceived.Size = new System.Drawing.Size(130, 21);
            this.lblReceived.TabIndex = 4;
            this.lblReceived.Text = "Bytes in (bytes):";
            this.lblReceived.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudReceived
            // 
            this.nudReceived.Location = new System.Drawing.Point(148, 74);
            this.nudReceived.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudReceived.Name = "nudReceived";
            this.nudReceived.Size = new System.Drawing.Size(100, 21);
            this.nudReceived.TabIndex = 5;
            this.nudReceived.ThousandsSeparator = true;
            this.nudReceived.ValueChanged += new System.EventHandler(this.Trigger_Changed);
            // 
            // butReceivedColor
            // 
            this.butReceivedColor.Location = new System.Drawing.Point(254, 73);
            this.butReceivedColor.Name = "butReceivedColor";
            this.butReceivedColor.Size = new System.Drawing.Size(60, 23);
            this.butReceivedColor.TabIndex = 6;
            this.butReceivedColor.Text = "Color...";
            this.butReceivedColor.Click += new System.EventHandler(this.butColor_Click);
            // 
            // lblDuration
            // 
            this.lblDuration.Location = new System.Drawing.Point(12, 104);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(130, 21);
            this.lblDuration.TabIndex = 7;
            this.lblDuration.Text = "Duration (ms):";
            this.lblDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudDuration
            // 
            this.nudDuration.Location = new System.Drawing.Point(148, 104);
            this.nudDuration.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.nudDuration.Name = "nudDuration";
            this.nudDuration.Size = new System.Drawing.Size(100, 21);
            this.nudDuration.TabIndex = 8;
            this.nudDuration.ThousandsSeparator = true;
            this.nudDuration.ValueChanged += new System.EventHandler(this.Trigger_Changed);
            // 
            // butDurationColor
            // 
            this.butDurationColor.Location = new System.Drawing.Point(254, 103);
            this.butDurationColor.Name = "butDurationColor";
            this.butDurationColor.Size = new System.Drawing.Size(60, 23);
            this.butDurationColor.TabIndex = 9;
            this.butDurationColor.Text = "Color...";
            this.butDurationColor.Click += new System.EventHandler(this.butColor_Click);
            // 
            // FreTriggers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkEnableTriggers);
            this.Controls.Add(this.lblSent);
            this.Controls.Add(this.nudSent);
            this.Controls.Add(this.butSentColor);
            this.Controls.Add(this.lblReceived);
            this.Controls.Add(this.nudReceived);
            this.Controls.Add(this.butReceivedColor);
            this.Controls.Add(this.lblDuration);
            this.Controls.Add(this.nudDuration);
            this.Controls.Add(this.butDurationColor);
            this.Name = "FreTriggers";
            this.Size = new System.Drawing.Size(405, 227);
            ((System.ComponentModel.ISupportInitialize)(this.nudSent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudReceived)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDuration)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
