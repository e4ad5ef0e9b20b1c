/*
 * Checks that the main window comes up with the monitoring session as both the first session and
 * the first tab, and that the values Ui typed into the connection dialog reach Core.Options.
 */
using System.Linq;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Manager;
using Xunit;

namespace Daldevel.TcpSpy.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowLoadsWithTheMonitoringSessionAndStoresTheConnectionProfile()
        {
            Ui.Run(() =>
            {
                // Ui.Field reads the tab control by reflection, so a non-public field works here.
                TabControl lTabs = Ui.Field<TabControl>(Ui.Main, "tcInspectorSessions");
                Assert.Same(Core.MonitoringSession, Core.Sessions[0]);
                Assert.StartsWith("Monitoring - all connections", lTabs.TabPages[0].Text);
                Assert.Equal(ProfileType.TCPServer, Core.Options.ProfileType);
                Assert.Equal(18080, Core.Options.SourcePort);
                Assert.Equal("localhost", Core.Options.DestinationIP);
                Assert.False(Core.Options.StartImmediatly);
            });
            // Set while the window starts, which Ui.Run waits for.
            Assert.Null(Ui.StartError);
        }
    }
}
