/*
 * Shows the bytes a connection view holds in Sent as a picture when its content type names an
 * image, with a label standing in whenever there is none. LoadConnectionView swaps the picture for
 * each connection, while a context menu saves the raw bytes, picks a background color and picks
 * how the picture is sized. The size mode moves to and from Core.Options through LoadOptions and
 * SaveOptions, and SetControlStates applies the background color from those options.
 */
namespace Daldevel.TcpSpy.Frames.Inspectors
{
    using Daldevel.TcpSpy.Business;
    using Daldevel.TcpSpy.Helpers;
    using Daldevel.TcpSpy.Manager;

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class FreImageInspector : FreBaseInspector
    {
        private IContainer components;
        private PictureBox pictureBox;
        private Label lblImage;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem mnuSaveToFile;
        private ToolStripMenuItem mnuChangeBackground;
        private ColorDialog colorDialog;
        private ToolStripMenuItem mnuSize;
        private ToolStripMenuItem mnuNormal;
        private ToolStripMenuItem mnuZoom;
        private ToolStripMenuItem mnuAutosize;
        private ToolStripMenuItem mnuCenter;
        private ToolStripMenuItem mnuStretch;
        private ToolStripSeparator toolStripSeparator1;

        public FreImageInspector()
        {
        }

        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            this.InitializeComponent();
        }

        /// <summary>
        /// AutoSize lets the box grow to the size of the picture, so the box is undocked and pinned
        /// to the top left, where the control's AutoScroll adds scroll bars once the picture is
        /// larger than the view.
        /// </summary>
        private void mnuAutosize_Click(object sender, EventArgs e)
        {
            pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox.Dock = DockStyle.None;
            pictureBox.Location = new Point(0, 0);
        }

        /// <summary>
        /// Every mode but AutoSize docks the box to fill the control again, undoing what Autosize
        /// set.
        /// </summary>
        private void mnuCenter_Click(object sender, EventArgs e)
        {
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox.Dock = DockStyle.Fill;
        }

        private void mnuChangeBackground_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the color as it was; on OK the color goes into the
            // shared options first, and SetControlStates then paints the box with it.
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                Core.Options.ImageBackColor = colorDialog.Color;
                SetControlStates();
            }
        }

        private void mnuNormal_Click(object sender, EventArgs e)
        {
            pictureBox.SizeMode = PictureBoxSizeMode.Normal;
            pictureBox.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Runs each time the Size submenu opens, so exactly one item is checked, the one matching
        /// the box's current mode, even after LoadOptions has set it.
        /// </summary>
        private void mnuSize_DropDownOpening(object sender, EventArgs e)
        {
            mnuAutosize.Checked = pictureBox.SizeMode == PictureBoxSizeMode.AutoSize;
            mnuCenter.Checked = pictureBox.SizeMode == PictureBoxSizeMode.CenterImage;
            mnuNormal.Checked = pictureBox.SizeMode == PictureBoxSizeMode.Normal;
            mnuStretch.Checked = pictureBox.SizeMode == PictureBoxSizeMode.StretchImage;
            mnuZoom.Checked = pictureBox.SizeMode == PictureBoxSizeMode.Zoom;
        }

        private void mnuStretch_Click(object sender, EventArgs e)
        {
            pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox.Dock = DockStyle.Fill;
        }

        private void mnuZoom_Click(object sender, EventArgs e)
        {
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox.Dock = DockStyle.Fill;
        }

        private void mnuSaveToFile_Click(object sender, EventArgs e)
        {
            // The suggested name is the last path segment of the connection's web URL; the filter
            // only shapes the dialog, since the bytes are written unchanged whatever extension is
            // chosen.
            string lFileName = GuiHelper.SaveFile("jpeg (*.jpg)|*.jpg|gif (*.gif)|*.gif|png (*.png)|*.png|All files (*.*)|*.*", Path.GetFileName(CurrentConnectionView.WebUrl));

            if(!String.IsNullOrEmpty(lFileName))
            {
                File.WriteAllBytes(lFileName, CurrentConnectionView.Sent);
            }
        }

        public override void LoadConnectionView(ConnectionView aConnectionView)
        {
            base.LoadConnectionView(aConnectionView);

            // The previous picture goes first, so a connection without one shows the label, and
            // its bitmap is released.
            Image lPreviousImage = pictureBox.Image;
            pictureBox.Image = null;
            lblImage.Visible = true;
            if (lPreviousImage != null)
            {
                lPreviousImage.Dispose();
            }

            if (aConnectionView == null)
            {
                return;
            }

            // Connections whose KeepData is anything but All keep the label shown and the box
            // empty.
            if (aConnectionView.KeepData != KeepData.All)
            {
                return;
            }

            aConnectionView.Analyse();
            
            try
            {
                // Any content type containing "image" in any case, such as "image/png", goes on;
                // anything else returns with the label shown.
                if (aConnectionView.WebContentType.IndexOf("image", StringComparison.InvariantCultureIgnoreCase) < 0)
                {
                    return;
                }

                // The stream is not closed here, since a Bitmap built from a stream needs that
                // stream for as long as the image lives.
                var lMemoryStream = new MemoryStream(aConnectionView.Sent);

                pictureBox.Image = new Bitmap(lMemoryStream);
                // The label was added to Controls before the box, so it lies in front of the box;
                // it is hidden only once a picture has loaded.
                lblImage.Visible = false;
            }
            catch
            {
                // Bytes that make no picture leave the box empty and the label shown.
            }
        }

        public override void LoadOptions()
        {
            pictureBox.SizeMode = Core.Options.ImageSizeMode;
            // AutoSize scrolls only with the box undocked, as its menu item sets it.
            if (pictureBox.SizeMode == PictureBoxSizeMode.AutoSize)
            {
                mnuAutosize_Click(null, EventArgs.Empty);
            }
        }

        public override void SaveOptions()
        {
            Core.Options.ImageSizeMode = pictureBox.SizeMode;
        }

        public override void SetControlStates()
        {
            base.SetControlStates();
            pictureBox.BackColor = Core.Options.ImageBackColor;
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the context menu, which InitializeComponent created with it, so the
            // menu is disposed along with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            pictureBox = new PictureBox();
            contextMenuStrip = new ContextMenuStrip(components);
            mnuSaveToFile = new ToolStripMenuItem();
            mnuChangeBackground = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            mnuSize = new ToolStripMenuItem();
            mnuAutosize = new ToolStripMenuItem();
            mnuCenter = new ToolStripMenuItem();
            mnuNormal = new ToolStripMenuItem();
            mnuStretch = new ToolStripMenuItem();
            mnuZoom = new ToolStripMenuItem();
            lblImage = new Label();
            colorDialog = new ColorDialog();
            ((ISupportInitialize)(pictureBox)).BeginInit();
            contextMenuStrip.SuspendLayout();
            SuspendLayout();
            // 
            // pictureBox
            // 
            pictureBox.ContextMenuStrip = contextMenuStrip;
            pictureBox.Dock = DockStyle.Fill;
            pictureBox.Location = new Point(0, 0);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(423, 329);
            pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox.TabIndex = 3;
            pictureBox.TabStop = false;
            // 
            // contextMenuStrip
            // 
            contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            mnuSaveToFile,
            mnuChangeBackground,
            toolStripSeparator1,
            mnuSize});
            contextMenuStrip.Name = "contextMenuStrip";
            contextMenuStrip.RenderMode = ToolStripRenderMode.System;
            contextMenuStrip.Size = new Size(194, 76);
            // 
            // mnuSaveToFile
            // 
            mnuSaveToFile.Name = "mnuSaveToFile";
            mnuSaveToFile.Size = new Size(193, 22);
            mnuSaveToFile.Text = "Save image to file...";
            mnuSaveToFile.Click += new EventHandler(mnuSaveToFile_Click);
            // 
            // mnuChangeBackground
            // 
            mnuChangeBackground.Name = "mnuChangeBackground";
            mnuChangeBackground.Size = new Size(193, 22);
            mnuChangeBackground.Text = "Change background...";
            mnuChangeBackground.Click += new EventHandler(mnuChangeBackground_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(190, 6);
            // 
            // mnuSize
            // 
            mnuSize.DropDownItems.AddRange(new ToolStripItem[] {
            mnuAutosize,
            mnuCenter,
            mnuNormal,
            mnuStretch,
            mnuZoom});
            mnuSize.Name = "mnuSize";
            mnuSize.Size = new Size(193, 22);
            mnuSize.Text = "Size";
            mnuSize.DropDownOpening += new EventHandler(mnuSize_DropDownOpening);
            // 
            // mnuAutosize
            // 
            mnuAutosize.Name = "mnuAutosize";
            mnuAutosize.Size = new Size(126, 22);
            mnuAutosize.Text = "Autosize";
            mnuAutosize.Click += new EventHandler(mnuAutosize_Click);
            // 
            // mnuCenter
            // 
            mnuCenter.Name = "mnuCenter";
            mnuCenter.Size = new Size(126, 22);
            mnuCenter.Text = "Center";
            mnuCenter.Click += new EventHandler(mnuCenter_Click);
            // 
            // mnuNormal
            // 
            mnuNormal.Name = "mnuNormal";
            mnuNormal.Size = new Size(126, 22);
            mnuNormal.Text = "Normal";
            mnuNormal.Click += new EventHandler(mnuNormal_Click);
            // 
            // mnuStretch
            // 
            mnuStretch.Name = "mnuStretch";
            mnuStretch.Size = new Size(126, 22);
            mnuStretch.Text = "Stretch";
            mnuStretch.Click += new EventHandler(mnuStretch_Click);
            // 
            // mnuZoom
            // 
            mnuZoom.Name = "mnuZoom";
            mnuZoom.Size = new Size(126, 22);
            mnuZoom.Text = "Zoom";
            mnuZoom.Click += new EventHandler(mnuZoom_Click);
            // 
            // lblImage
            // 
            lblImage.Dock = DockStyle.Fill;
            lblImage.Location = new Point(0, 0);
            lblImage.Name = "lblImage";
            lblImage.Size = new Size(423, 329);
            lblImage.TabIndex = 4;
            lblImage.Text = "Image unavailable";
            lblImage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // colorDialog
            // 
            colorDialog.AnyColor = true;
            // 
            // FreImageInspector
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Controls.Add(lblImage);
            Controls.Add(pictureBox);
            Name = "FreImageInspector";
            ((ISupportInitialize)(pictureBox)).EndInit();
            contextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
