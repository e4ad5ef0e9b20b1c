/*
 * Runs the proxy's single listening socket as static shared state and reports its activity through
 * static events. Start records the port, destination and flags in static fields, and Initialize
 * closes any previous listener and binds a new IPv4 TCP socket on all local addresses. On success
 * Start hands one BeginAccept to a new ConnectionProxy built from the same settings. Every event
 * is raised with a null sender, and the silent flag hides only the start and stop progress
 * messages, never failure messages.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace Daldevel.TcpSpy.Manager
{
    public static class ConnectionManager
    {
        #region Fileds
        public const int BUFFER_SIZE = 81960;
        private static bool fDisableHttpCache;
        private static string fDestinationIP = string.Empty;
        /// <summary>
        /// DestinationPort and the source port read -1, and DestinationIP reads empty, until Start
        /// stores the caller's values.
        /// </summary>
        private static int fDestinationPort = -1;
        private static bool fHostInpersonate;
        private static bool fReady;
        private static bool fSilent;
        private static Socket fStaticSocket;
        private static int fSourcePort = -1;

        public static event EventHandler<ConnectionStatusEventArgs> ConnectionClosed;
        public static event EventHandler<ConnectionStatusEventArgs> ConnectionOpened;
        public static event EventHandler<ConnectionStatusEventArgs> ConnectionStatusChanged;
        public static event EventHandler<WriteMessageEventArgs> LogMessage;
        public static event EventHandler<WriteMessageEventArgs> UnableToConnect;
        #endregion

        #region Private Methods
        private static void Initialize()
        {
            // Closing any earlier listener first frees the port when Start is called again with
            // the same port.
            Stop();
            try
            {
                StaticSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                // IPAddress.Any listens on every local IPv4 interface; only the port comes from
                // Start.
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, fSourcePort);

                StaticSocket.Bind(endPoint);

                if (!fSilent)
                {
                    OnLogMessage("Starting server...");
                }

                StaticSocket.Listen(100);

                if (!fSilent)
                {
                    OnLogMessage("Server started");
                }

                // Ready turns true only after both bind and listen have succeeded.
                fReady = true;
            }
            catch (SocketException ex)
            {
                // Aborted and reset connections are dropped without any message. A refused one is
                // logged, an address in use goes to UnableToConnect so a busy port reaches its own
                // handler, and any other code goes to OnError. fReady is false on every failure
                // path.
                if (ex.NativeErrorCode != (Int32)SocketError.ConnectionAborted && ex.NativeErrorCode != (Int32)SocketError.ConnectionReset)
                {
                    if (ex.NativeErrorCode == (Int32)SocketError.ConnectionRefused)
                    {
                        OnLogMessage(string.Format("Unable to bound port {0} of IP Address", fSourcePort));
                    }
                    else if (ex.NativeErrorCode == (Int32)SocketError.AddressAlreadyInUse)
                    {
                        OnUnableToConnect(string.Format("Unable to start, an other program is using the port {0}", fSourcePort));
                    }
                    else
                    {
                        OnError(ex);
                    }
                }

                fReady = false;
            }
            catch (Exception ex)
            {
                OnError(ex);

                fReady = false;
            }
        }
        #endregion

        #region Public methods
         /// <summary>
         /// Null details are ignored. EndTime is stamped before the event arguments are built, so
         /// ConnectionClosed handlers see it, and LateDispose runs only after every handler has
         /// returned.
         /// </summary>
         public static void CloseConnection(ConnectionDetails aConnectionDetails)
        {
            if (aConnectionDetails == null)
            {
                return;
            }

            try
            {
                aConnectionDetails.Closed = true;

                aConnectionDetails.EndTime = DateTime.Now;

                OnConnectionClosed
                        (
                            new ConnectionStatusEventArgs
                                (
                                        aConnectionDetails.ToString(),
                                        aConnectionDetails.ConnectionID,
                                        aConnectionDetails.BytesReceived,
                                        aConnectionDetails.BytesSent,
                                        aConnectionDetails.StartTime,
                                        aConnectionDetails.EndTime,
                                        aConnectionDetails.Duration
                                )
                        );

                // If a handler throws, LateDispose is skipped. ObjectDisposedException and
                // InvalidOperationException are dropped silently; other exceptions are logged
                // through OnError and not rethrown.
                aConnectionDetails.LateDispose();
            }
            catch (SocketException ex)
            {
                OnError(ex);
            }
            catch (ObjectDisposedException)
            {}
            catch (InvalidOperationException)
            {} 
            catch (Exception ex)
            {
                OnError(ex);
            }
        }      
        /// <summary>
        /// Handlers run synchronously on the calling thread.
        /// </summary>
        public static void OnConnectionClosed(ConnectionStatusEventArgs e)
        {
            if (ConnectionClosed != null)
            {
                ConnectionClosed(null, e);
            }
        }
        public static void OnConnectionOpened(ConnectionStatusEventArgs e)
        {
            if (ConnectionOpened != null)
            {
                ConnectionOpened(null, e);
            }
        }
        public static void OnConnectionStatusChanged(ConnectionStatusEventArgs e)
        {
            if (ConnectionStatusChanged != null)
            {
                ConnectionStatusChanged(null, e);
            }
        }
        /// <summary>
        /// Uses the exception's full ToString, so the message carries its type and stack trace; it
        /// goes out through LogMessage and ignores the silent flag.
        /// </summary>
        public static void OnError(Exception aException)
        {
            if (LogMessage != null)
            {
                LogMessage(null, new WriteMessageEventArgs("Error: " + aException.ToString()));
            }
        }
        public static void OnLogMessage(string aMessage)
        {
            if (LogMessage != null)
            {
                LogMessage(null, new WriteMessageEventArgs(aMessage));
            }
        }
        public static void OnUnableToConnect(string aMessage)
        {
            if (UnableToConnect != null)
            {
                UnableToConnect(null, new WriteMessageEventArgs(aMessage));
            }
        }
        /// <summary>
        /// The settings are stored before Initialize, so bind and failure messages use the new
        /// port. When Initialize fails, Ready is false and no accept is started.
        /// </summary>
        public static void Start(int aSourcePort, string aDestinationIP, int aDestinationPort, bool aHostInpersonate, bool aDisableHttpCache, bool aSilent)
        {
            fSourcePort = aSourcePort;
            fDestinationIP = aDestinationIP;
            fDestinationPort = aDestinationPort;
            fHostInpersonate = aHostInpersonate;
            fDisableHttpCache = aDisableHttpCache;
            fSilent = aSilent;

            Initialize();

            if (fReady)
            {
                ConnectionProxy proxy = new ConnectionProxy(fSourcePort, DestinationIP, DestinationPort, fHostInpersonate, fDisableHttpCache);

                // The listening socket is passed as the async state, so the proxy's callback can
                // reach it through the IAsyncResult.
                StaticSocket.BeginAccept(new AsyncCallback(proxy.HandleOpenCallBack), StaticSocket);
            }
        }        
        /// <summary>
        /// Does nothing when no listener exists, and never changes Ready, so Ready stays true after
        /// a stop until the next Initialize.
        /// </summary>
        public static void Stop()
        {
            try
            {
                if (StaticSocket != null)
                {
                    if (!fSilent)
                    {
                        OnLogMessage("Closing server...");
                    }
                    StaticSocket.Close();
                    if (!fSilent)
                    {
                        OnLogMessage("Server closed...");
                    }

                    StaticSocket = null;
                }
            }
            catch (SocketException ex)
            {
                OnError(ex);

                // After a SocketException the reference is still cleared; other exceptions except
                // InvalidOperationException are logged and leave the reference set.
                StaticSocket = null;
            }
            catch (InvalidOperationException)
            { }
            catch (Exception ex)
            {
                OnError(ex);
            }
        }
        #endregion

        #region Properties
        public static string DestinationIP
        {
            get { return fDestinationIP; }          
        }        
        public static int DestinationPort
        {
            get { return fDestinationPort; }            
        }           
        public static bool Ready
        {
            get { return fReady; }
        }
        public static Socket StaticSocket
        {
            get { return fStaticSocket; }
            set { fStaticSocket = value; }
        }
        #endregion
    }
}
