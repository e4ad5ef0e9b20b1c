// Stand-in for the XPExplorerBar library (an outside control library that can't be had here):
// TaskPane, Expando and TaskItem.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XPExplorerBar
{
    /// <summary>
    /// Scrollable panel stacking its Expandos from the top.
    /// </summary>
    public class TaskPane : Panel, ISupportInitialize
    {
        public TaskPane()
        {
            BackColor = Color.FromArgb(123, 162, 231);
        }

        public ControlCollection Expandos
        {
            get { return Controls; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnLayout(LayoutEventArgs aEvent)
        {
            base.OnLayout(aEvent);
            int lTop = AutoScrollMargin.Height + AutoScrollPosition.Y;
            foreach (Control lExpando in Controls)
            {
                lExpando.SetBounds(AutoScrollMargin.Width, lTop, ClientSize.Width - 2 * AutoScrollMargin.Width, lExpando.Height);
                lTop += lExpando.Height + AutoScrollMargin.Height;
            }
        }
    }

    /// <summary>
    /// Titled group of task items; its height is ExpandedHeight.
    /// </summary>
    public class Expando : Panel, ISupportInitialize
    {
        private const int HEADER_HEIGHT = 25;

        public Expando()
        {
            BackColor = Color.FromArgb(214, 223, 247);
            Padding = new Padding(0, HEADER_HEIGHT, 0, 0);
        }

        /// <summary>
        /// Stored here and never read, so nothing animates. In XPExplorerBar this property turns on
        /// the animation when a group collapses or expands, and this stub has neither.
        /// </summary>
        public bool Animate { get; set; }

        public bool SpecialGroup { get; set; }

        public int ExpandedHeight
        {
            get { return Height; }
            set
            {
                Height = value;
                if (Parent != null)
                {
                    Parent.PerformLayout();
                }
            }
        }

        public ControlCollection Items
        {
            get { return Controls; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs aEvent)
        {
            base.OnPaint(aEvent);
            Color lBack = SpecialGroup ? Color.FromArgb(33, 93, 198) : Color.FromArgb(199, 211, 247);
            using (Brush lBrush = new SolidBrush(lBack))
            {
                aEvent.Graphics.FillRectangle(lBrush, 0, 0, Width, HEADER_HEIGHT);
            }
            using (Font lFont = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(aEvent.Graphics, Text, lFont, new Rectangle(8, 0, Width - 8, HEADER_HEIGHT),
                    SpecialGroup ? Color.White : Color.FromArgb(33, 93, 198), TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
        }
    }

    /// <summary>
    /// Flat, link-like button.
    /// </summary>
    public class TaskItem : Button
    {
        public TaskItem()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            ForeColor = Color.FromArgb(33, 93, 198);
            Cursor = Cursors.Hand;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }
    }
}
