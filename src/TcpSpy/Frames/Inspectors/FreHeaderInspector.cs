using Daldevel.TcpSpy.Business;

namespace Daldevel.TcpSpy.Frames.Inspectors
{
    /// <summary>
    /// The request headers (bytes in, from the client) above the response headers (bytes out).
    /// </summary>
    public class FreHeaderInspector : FreRawInspector
    {
        protected override void ShowData(ConnectionView aConnectionView)
        {
            // On an open connection Analyse puts a notice in both headers instead.
            aConnectionView.Analyse();
            txtReceived.Text = aConnectionView.ReceivedHeaders;
            txtSent.Text = aConnectionView.SentHeaders;
        }
    }
}
