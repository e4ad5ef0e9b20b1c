/*
 * Test helpers that start the program's main window once per test process on a separate STA
 * thread, remove the saved options first, and fill in and confirm the connection dialog that the
 * window opens. Afterwards tests run code on that thread through Run, and they read non-public
 * fields or call methods by reflection. LocalServer is a loopback HTTP/1.1 server. It records each
 * raw request and answers every one with a 200 and a body chosen by path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Daldevel.TcpSpy.Forms;
using Daldevel.TcpSpy.Manager;
using Xunit;

// The program keeps its state in the static Core, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Daldevel.TcpSpy.Tests
{
    /// <summary>
    /// Runs the program's main window as Program.Main does, on its own UI thread, and answers the
    /// connection dialog that opens at start.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// The first Start sets this, and once it is non-null every later Start returns at once, so
        /// the window starts only once per process.
        /// </summary>
        private static Thread fThread;
        /// <summary>
        /// Holds the exception thrown while filling the connection dialog, if there was one, and
        /// StartTests requires it to stay null.
        /// </summary>
        public static Exception StartError;

        public static FrmMain Main
        {
            get
            {
                // Every access goes through Start, so whichever test first touches Main pays for
                // the start-up.
                Start();
                return Core.FrmMain;
            }
        }

        private static void Start()
        {
            // The lock makes concurrent first callers wait until the dialog has been answered
            // instead of starting a second UI thread.
            lock (typeof(Ui))
            {
                if (fThread != null)
                    return;
                // Removes options left by an earlier run before the window loads them.
                File.Delete(Core.OptionFileName);
                fThread = new Thread(() => Application.Run(Core.FrmMain));
                // WinForms needs a single-threaded apartment for its UI thread, and a background
                // thread lets the test process exit with the window still open.
                fThread.SetApartmentState(ApartmentState.STA);
                fThread.IsBackground = true;
                fThread.Start();

                FrmConnection lDialog = null;
                // Polls every 50 ms for up to 20 s, and the assignment inside the condition keeps
                // the form it finds.
                WaitFor(() => (lDialog = Application.OpenForms.OfType<FrmConnection>().FirstOrDefault()) != null, "the connection dialog");
                try
                {
                    // Controls may only be changed on the thread that owns them, so the edits and
                    // the click are marshalled to the dialog's thread.
                    lDialog.Invoke(new Action(() =>
                    {
                        Field<TextBox>(lDialog, "txtSourcePort").Text = "18080";
                        Field<TextBox>(lDialog, "txtDestinationHost").Text = "localhost";
                        Field<CheckBox>(lDialog, "chkStartImmediatly").Checked = false;
                        // The wait below expects this click to close the dialog.
                        Field<Button>(lDialog, "butOK").PerformClick();
                    }));
                }
                catch (Exception e)
                {
                    StartError = e;
                }
                // Start returns only after the dialog is gone, so callers of Main see a window
                // that has finished starting.
                WaitFor(() => Application.OpenForms.OfType<FrmConnection>().FirstOrDefault() == null, "the dialog to close");
            }
        }

        public static T Run<T>(Func<T> aFunc)
        {
            // Invoke runs aFunc synchronously on the UI thread and returns its result as object,
            // hence the cast.
            return (T)Main.Invoke(aFunc);
        }

        public static void Run(Action aAction)
        {
            Main.Invoke(aAction);
        }

        public static T Field<T>(object aObject, string aName)
        {
            // GetField on a derived type does not return private fields declared in its base
            // classes, so each type up the chain is asked in turn.
            for (Type lType = aObject.GetType(); lType != null; lType = lType.BaseType)
            {
                FieldInfo lField = lType.GetField(aName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (lField != null)
                    return (T)lField.GetValue(aObject);
            }
            // Reached only when no type in the chain declares the field.
            throw new MissingFieldException(aObject.GetType().Name, aName);
        }

        public static object Call(object aObject, string aName, params object[] aArgs)
        {
            // Searches only methods visible on the object's runtime type; GetMethod throws when
            // several overloads share the name.
            return aObject.GetType().GetMethod(aName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(aObject, aArgs);
        }

        public static void WaitFor(Func<bool> aCondition, string aWhat, int aSeconds = 20)
        {
            // Timed by the wall clock. With the default 20 s and 50 ms sleeps, the condition is
            // tried about 400 times before the TimeoutException.
            DateTime lEnd = DateTime.Now.AddSeconds(aSeconds);
            while (!aCondition())
            {
                if (DateTime.Now > lEnd)
                    throw new TimeoutException("Waited too long for " + aWhat);
                Thread.Sleep(50);
            }
        }

        public static int FreePort()
        {
            // Port 0 lets the system choose an unused loopback port, and the number is returned
            // after the listener stops so a caller can bind it afresh.
            TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();
            return lPort;
        }
    }

    /// <summary>
    /// A small HTTP/1.1 server on 127.0.0.1 for the tests: keeps connections alive, records each
    /// raw request and answers with the responder's body.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        /// <summary>
        /// Bound to port 0, so each server gets its own port, which is read back through Port.
        /// </summary>
        private readonly TcpListener fListener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<string, byte[]> fResponder;
        /// <summary>
        /// Connection threads add to this list concurrently, which is why Serve adds under a lock
        /// on the list.
        /// </summary>
        public readonly List<string> Requests = new List<string>();
        public string ContentType = "text/plain";

        public LocalServer(Func<string, byte[]> aResponder = null)
        {
            // Without a responder, a request for /a gets the ASCII body "hello /a".
            fResponder = aResponder ?? (lPath => Encoding.ASCII.GetBytes("hello " + lPath));
            fListener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)fListener.LocalEndpoint).Port; }
        }

        private void Accept()
        {
            try
            {
                // Dispose stops the listener, which makes AcceptTcpClient throw a SocketException,
                // and the empty catch ends the loop.
                while (true)
                {
                    TcpClient lClient = fListener.AcceptTcpClient();
                    // Each client gets its own thread, so a kept-alive connection does not hold
                    // back new ones.
                    new Thread(() => Serve(lClient)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
        }

        private void Serve(TcpClient aClient)
        {
            using (aClient)
            using (NetworkStream lStream = aClient.GetStream())
            {
                try
                {
                    string lRequest;
                    // Reads requests one after another on the same connection until the client
                    // closes it, which is how keep-alive is served.
                    while ((lRequest = ReadRequest(lStream)) != null)
                    {
                        lock (Requests)
                            Requests.Add(lRequest);
                        // The path is the second space-separated word of the request line: "GET /x
                        // HTTP/1.1" gives "/x".
                        byte[] lBody = fResponder(lRequest.Split(' ')[1]);
                        // Content-Length lets the client find where the body ends on a connection
                        // that stays open.
                        byte[] lHeader = Encoding.ASCII.GetBytes(string.Format(
                            "HTTP/1.1 200 OK\r\nContent-Type: {0}\r\nContent-Length: {1}\r\n\r\n", ContentType, lBody.Length));
                        lStream.Write(lHeader, 0, lHeader.Length);
                        lStream.Write(lBody, 0, lBody.Length);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        public static string ReadRequest(Stream aStream)
        {
            StringBuilder lText = new StringBuilder();
            int lByte;
            // Reads one byte at a time up to the blank line that ends the headers, mapping each
            // byte to one char, so only ASCII text keeps its meaning.
            while (!lText.ToString().EndsWith("\r\n\r\n"))
            {
                // The stream ending before a full header means the client closed, and null ends
                // Serve's loop.
                if ((lByte = aStream.ReadByte()) < 0)
                    return null;
                lText.Append((char)lByte);
            }
            // Splitting on \n leaves a trailing \r on each header line, which Trim removes, and
            // Substring(15) skips the 15 characters of "Content-Length:".
            string lLength = lText.ToString().Split('\n').Where(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                .Select(l => l.Substring(15).Trim()).FirstOrDefault();
            // The body is appended byte by byte, and without a Content-Length header nothing is
            // read past the headers.
            for (int i = 0; lLength != null && i < int.Parse(lLength); i++)
                lText.Append((char)aStream.ReadByte());
            return lText.ToString();
        }

        public void Dispose()
        {
            fListener.Stop();
        }
    }
}
