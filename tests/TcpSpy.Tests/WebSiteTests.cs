/*
 * Checks the web-site relay in two ways. The first test frees and probes port 8888, points the
 * options at a local server and navigates. It then sends a raw request through 8888 and checks
 * what the server received and that the request appears in the connection grid. A finally block
 * restores the shared options. The second test checks the Host strings of ConnectionProxy and
 * calls its private static header rules through reflection.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Manager;
using Xunit;

namespace Daldevel.TcpSpy.Tests
{
    public class WebSiteTests
    {
        [Fact]
        public void NavigateRelaysPort8888ToTheSiteWithItsHostAndNoCacheHeaders()
        {
            // Navigate would stop on a message box if another program held the port.
            Ui.Run(() => Ui.Call(Ui.Main, "mnuStop_Click", null, EventArgs.Empty));
            // Start throws if the port is already bound, so the test fails here rather than later
            // in Navigate.
            TcpListener lProbe = new TcpListener(IPAddress.Any, 8888);
            lProbe.Start();
            lProbe.Stop();
            using (LocalServer lServer = new LocalServer())
            {
                string lUrl = "http://127.0.0.1:" + lServer.Port + "/start";
                try
                {
                    Ui.Run(() =>
                    {
                        Core.Options.ProfileType = ProfileType.WebSite;
                        Core.Options.Url = lUrl;
                        Core.Options.DisableWebCache = true;
                        Ui.Main.Navigate(lUrl);
                        // Navigate is expected to leave the inspectors showing the HTML tab.
                        Assert.Same(Ui.Field<TabPage>(Ui.Main.FreInspectors, "tpHtml"), Ui.Field<TabControl>(Ui.Main.FreInspectors, "tcView").SelectedTab);
                    });

                    // Mono's WebBrowser has no engine: a plain client stands in for it.
                    Assert.EndsWith("hello /some/path", OptionsTests.Exchange(8888,
                        "GET /some/path HTTP/1.1\r\nHost: 127.0.0.1:8888\r\nIf-None-Match: \"v1\"\r\nIf-Modified-Since: Mon, 01 Jan 2024 00:00:00 GMT\r\nAccept: */*\r\n\r\n"));
                    string lSeen;
                    // Single fails if the relay forwarded this request twice or not at all.
                    lock (lServer.Requests)
                        lSeen = lServer.Requests.Single(r => r.StartsWith("GET /some/path "));
                    // The Host header must now name the local server's port, not 8888, and every
                    // If- header must be gone because DisableWebCache was set.
                    Assert.Contains("\r\nHost: 127.0.0.1:" + lServer.Port + "\r\n", lSeen);
                    Assert.DoesNotContain("If-", lSeen);
                    Assert.Contains("\r\nAccept: */*\r\n", lSeen);

                    DataGridView lGrid = Ui.Field<DataGridView>(Ui.Main.FreInspectors, "dvConnectionView");
                    // The grid fills after the exchange has finished, so it is polled, and each
                    // read runs through Ui.Run.
                    Ui.WaitFor(() => Ui.Run(() => lGrid.Rows.Cast<DataGridViewRow>().Any(r => ((ConnectionView)r.DataBoundItem).WebUrl == "/some/path")), "the request in the grid");
                }
                finally
                {
                    // Stopping releases port 8888, and restoring the TCPServer profile with no Url
                    // leaves the shared Core.Options as other tests expect.
                    Ui.Run(() =>
                    {
                        Ui.Call(Ui.Main, "mnuStop_Click", null, EventArgs.Empty);
                        Core.Options.ProfileType = ProfileType.TCPServer;
                        Core.Options.Url = null;
                        Ui.Main.SetControlStates();
                    });
                }
            }
        }

        [Fact]
        public void HostIsRewrittenIfHeadersDroppedAndTheBodyKept()
        {
            // The source always carries its port, while the destination leaves out port 80 and
            // keeps a port such as 8080.
            Assert.Equal("Host: 127.0.0.1:8888", new ConnectionProxy(8888, "site.example", 80, true, true).HostInpersonateSource);
            Assert.Equal("Host: site.example", new ConnectionProxy(8888, "site.example", 80, true, true).HostInpersonateDestination);
            ConnectionProxy lProxy = new ConnectionProxy(8888, "a-much-longer-site.example", 8080, true, true);
            Assert.Equal("Host: a-much-longer-site.example:8080", lProxy.HostInpersonateDestination);

            // Matched whatever the case, every occurrence, into a longer value.
            Assert.Equal("GET / HTTP/1.1\r\nHost: a-much-longer-site.example:8080\r\nX: Host: a-much-longer-site.example:8080\r\n\r\n",
                Rule("ReplaceEx", "GET / HTTP/1.1\r\nhost: 127.0.0.1:8888\r\nX: HOST: 127.0.0.1:8888\r\n\r\n", lProxy.HostInpersonateSource, lProxy.HostInpersonateDestination));

            // Every If-* header goes, whatever its case; the others and a body stay.
            Assert.Equal("GET / HTTP/1.1\r\nHost: h\r\nAccept: */*\r\n\r\n",
                Rule("RemoveHttpCache", "GET / HTTP/1.1\r\nHost: h\r\nIf-None-Match: \"v1\"\r\nif-modified-since: x\r\nAccept: */*\r\n\r\n"));
            Assert.Equal("POST /f HTTP/1.1\r\nContent-Length: 7\r\n\r\na=1&b=2",
                Rule("RemoveHttpCache", "POST /f HTTP/1.1\r\nIf-Match: \"v1\"\r\nContent-Length: 7\r\n\r\na=1&b=2"));
        }

        private static string Rule(string aName, params object[] aArgs)
        {
            // The method is looked up by name among the non-public static members, and aArgs
            // become its parameters in order, so a wrong name or signature fails at runtime rather
            // than at compile time.
            return (string)typeof(ConnectionProxy).GetMethod(aName, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, aArgs);
        }
    }
}
