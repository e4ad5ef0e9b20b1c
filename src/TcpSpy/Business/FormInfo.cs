using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;

namespace Daldevel.TcpSpy.Business
{
    /// <summary>
    /// Holds a form's bounds and window state as plain ints so they can be stored and applied to a
    /// form again on a later run.
    /// </summary>
    public class FormInfo
    {
        private int fHeight;
        private int fLocationX;
        private int fLocationY;
        private int fWidth;
        private int fWindowState;

        public void LoadToForm(Form aForm)
        {
            if (aForm == null)
            {
                return;
            }
            // Zero or negative size counts as never-saved or invalid data, so the form keeps its
            // default placement. Coordinates may be negative, on a screen left of or above the
            // primary one.
            if (this.Height <= 0 || this.Width <= 0)
            {
                return;
            }
            // Manual start position is needed, or Windows Forms overrides the Location set below.
            aForm.StartPosition = FormStartPosition.Manual;
            aForm.Location = new Point(this.LocationX, this.LocationY);
            aForm.Size = new Size(this.Width, this.Height);
            aForm.WindowState = (FormWindowState) this.WindowState;
        }

        public void SaveFromForm(Form aForm)
        {
            if (aForm == null)
            {
                return;
            }
            // A maximized or minimized form is stored with its normal bounds, which it takes
            // again when it is restored.
            Rectangle lBounds = aForm.WindowState == FormWindowState.Normal ? aForm.Bounds : aForm.RestoreBounds;
            this.Height = lBounds.Height;
            this.Width = lBounds.Width;
            this.LocationX = lBounds.X;
            this.LocationY = lBounds.Y;
            // Stored as the int value of FormWindowState and cast back on load.
            this.WindowState = (int) aForm.WindowState;
        }

        public int Height
        {
            get { return this.fHeight; }
            set { this.fHeight = value; }
        }

        public int LocationX
        {
            get { return this.fLocationX; }
            set { this.fLocationX = value; }
        }

        public int LocationY
        {
            get { return this.fLocationY; }
            set { this.fLocationY = value; }
        }

        public int Width
        {
            get { return this.fWidth; }
            set { this.fWidth = value; }
        }

        public int WindowState
        {
            get { return this.fWindowState; }
            set { this.fWindowState = value; }
        }
    }
}
