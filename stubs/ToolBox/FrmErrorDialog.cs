// Stand-in for Daldevel.ToolBox (an outside library that can't be had here): FrmErrorDialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Daldevel.ToolBox.Gui
{
    /// <summary>
    /// Modal dialog showing a message and the details of an exception.
    /// </summary>
    public class FrmErrorDialog : Form
    {
        public static string DefaultText;
        public static string DefaultTitle;

        public FrmErrorDialog(Exception aException, string aText, string aTitle)
        {
            Text = aTitle;
            Size = new Size(520, 360);
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;

            TextBox lDetails = new TextBox();
            lDetails.Multiline = true;
            lDetails.ReadOnly = true;
            lDetails.ScrollBars = ScrollBars.Both;
            lDetails.Dock = DockStyle.Fill;
            lDetails.Text = aException.ToString();

            Label lText = new Label();
            lText.Dock = DockStyle.Top;
            lText.Height = 40;
            lText.Text = aText + Environment.NewLine + aException.Message;

            Button lOk = new Button();
            lOk.Text = "OK";
            lOk.DialogResult = DialogResult.OK;
            lOk.Dock = DockStyle.Bottom;
            AcceptButton = lOk;

            Controls.Add(lDetails);
            Controls.Add(lText);
            Controls.Add(lOk);
        }

        public static void ShowErrorDialog(Exception aException, string aText, string aTitle)
        {
            using (FrmErrorDialog lDialog = new FrmErrorDialog(aException, aText, aTitle))
            {
                lDialog.ShowDialog();
            }
        }
    }
}
