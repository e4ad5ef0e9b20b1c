using System.Windows.Forms;

namespace Daldevel.TcpSpy.Forms
{
    /// <summary>
    /// Base of every form: default font, the subclass's components, then the title.
    /// </summary>
    public class FrmBase : Form
    {
        public FrmBase()
        {
            Font = Consts.DEFAULT_FONT;
            DoInitializeComponent();
            Text = GetFormTitle();
        }

        /// <summary>
        /// Subclasses call base first, then their InitializeComponent.
        /// </summary>
        protected virtual void DoInitializeComponent()
        {
        }

        protected virtual string GetFormTitle()
        {
            return Consts.DEFAULT_FORM_TITLE;
        }
    }
}
