using System.Drawing;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Frames.Inspectors
{
    /// <summary>
    /// Hex dump of the request bytes (bytes in) above the response bytes (bytes out), each cut to
    /// Options.HexSize bytes.
    /// </summary>
    public class FreHexInspector : FreRawInspector
    {
        protected override void DoInitializeComponent()
        {
            base.DoInitializeComponent();
            txtReceived.Font = new Font("Courier New", 8.25F);
            txtSent.Font = new Font("Courier New", 8.25F);
        }

        protected override void ShowData(ConnectionView aConnectionView)
        {
            txtReceived.Text = BusinessHelper.BytesToHexString(BusinessHelper.GetData(aConnectionView.ReceivedData, 0, 0), Core.Options.HexSize);
            txtSent.Text = BusinessHelper.BytesToHexString(BusinessHelper.GetData(aConnectionView.SentData, 0, 0), Core.Options.HexSize);
        }
    }
}
