using System.Windows.Forms;

namespace Daldevel.TcpSpy.Frames
{
    /// <summary>
    /// Base of every frame: default font and the subclass's components.
    /// </summary>
    public class FreBase : UserControl
    {
        public FreBase()
        {
            Font = Consts.DEFAULT_FONT;
            DoInitializeComponent();
        }

        /// <summary>
        /// Subclasses call base first, then their InitializeComponent.
        /// </summary>
        protected virtual void DoInitializeComponent()
        {
        }

        public virtual void LoadOptions()
        {
        }

        public virtual void SaveOptions()
        {
        }

        public virtual void SetControlStates()
        {
        }
    }
}
