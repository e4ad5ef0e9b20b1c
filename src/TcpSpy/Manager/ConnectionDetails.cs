/*
 * Holds the state of one relayed TCP connection: a reception socket that is handed in, a send
 * socket that OpenInternalConnection opens to a destination, their buffers, byte counts and
 * timing. Assigning StartTime starts an internal stopwatch and assigning EndTime stops it, so
 * Duration measures the time between those two assignments. Assigning ReceptionSocket captures its
 * remote endpoint, which ToString and the ConnectionSend properties read. Dispose closes both
 * sockets and the timer. LateDispose defers that close by 100 ms on a timer thread. Failures are
 * reported through ConnectionManager rather than thrown.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using Daldevel.TcpSpy.Helpers;

namespace Daldevel.TcpSpy.Manager
{
    /// <summary>
    /// Contains all the information related to a connection.
    /// </summary>
    public class ConnectionDetails : IDisposable
    {
        private Stopwatch fStopWatch = new Stopwatch();

        private long fBytesReceived;
        private long fBytesSent;
        private Boolean fClosed;
        /// <summary>
        /// Set at the end of every Dispose call, so a later call skips the socket shutdown.
        /// </summary>
        private Boolean fDisposed;
        private IPEndPoint fEndPoint;
        private DateTime fEndTime;
        private byte[] fSendBuffer;
        private Socket fSendSocket;
        /// <summary>
        /// True only after Connect succeeds; a failed attempt can leave fSendSocket non-null with
        /// this false.
        /// </summary>
        private Boolean fSendSocketReady;
        private byte[] fReceptionBuffer;
        private Socket fReceptionSocket;
        /// <summary>
        /// Created only by LateDispose; it is kept in a field so the timer stays referenced until
        /// it fires.
        /// </summary>
        private Timer fTimer;
        private Guid fConnectionID;
        private DateTime fStartTime;

        /// <summary>
        /// Each instance gets a fresh ConnectionID, which the setter can replace.
        /// </summary>
        public ConnectionDetails()
        {
            fConnectionID = Guid.NewGuid();
        }

        ~ConnectionDetails()
        {
            Dispose(false);
        }

        /// <summary>
        /// Timer callback; it runs on a thread-pool thread, not the caller's.
        /// </summary>
        private void Callback(object state)
        {
            this.Dispose();
        }

        /// <summary>
        /// fDisposed is set after the try block even when a step throws, so nothing is attempted
        /// twice.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                // From the finalizer (disposing false) the sockets are left to their own: an error
                // reported from there would call into a window that may be gone.
                if (!fDisposed && disposing)
                {
                    if (this.fSendSocket != null)
                    {
                        // A destination that refused the connection has nothing to shut down.
                        if (this.fSendSocketReady)
                        {
                            this.fSendSocket.Shutdown(SocketShutdown.Both);
                        }
                        this.fSendSocket.Close();
                    }

                    if (this.fReceptionSocket != null)
                    {
                        this.fReceptionSocket.Shutdown(SocketShutdown.Both);
                        this.fReceptionSocket.Close();
                    }

                    if (this.fTimer != null)
                    {
                        this.fTimer.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                ConnectionManager.OnError(e);
            }

            fDisposed = true;
        }

        /// <summary>
        /// After a full dispose the finalizer has nothing left to do, so it is suppressed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Due time 100 and period 0 make the timer fire once. Callback then disposes everything,
        /// including this timer.
        /// </summary>
        public void LateDispose()
        {
            this.fTimer = new Timer(new TimerCallback(Callback), null, 100, 0);
        }

        /// <summary>
        /// Returns the final value of fSendSocketReady: false for a null or empty address, for an
        /// address BusinessHelper cannot resolve, and for any failed connect. The connect is
        /// blocking, so the calling thread waits until it succeeds or fails.
        /// </summary>
        public Boolean OpenInternalConnection(string aDestIPAddr, Int32 aDestIPPort)
        {
            if (String.IsNullOrEmpty(aDestIPAddr))
            {
                return false;
            }

            try
            {
                var lIP = BusinessHelper.GetIPAddress(aDestIPAddr);
                if (lIP == null)
                {
                    return false;
                }

                var lEndPoint = new IPEndPoint(lIP, aDestIPPort);

                // The address family comes from the resolved address, so IPv6 destinations get an
                // IPv6 socket.
                this.fSendSocket = new Socket(lEndPoint.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                this.fSendSocket.Blocking = true;
                this.fSendSocket.Connect(lEndPoint);

                this.fSendSocketReady = true;
            }
            catch (SocketException e)
            {
                // Aborted and reset connections are not logged; a refusal gets a short message,
                // and any other socket error is logged with its native code.
                if (e.NativeErrorCode != (Int32)SocketError.ConnectionAborted &&
                    e.NativeErrorCode != (Int32)SocketError.ConnectionReset)
                {
                    if (e.NativeErrorCode == (Int32)SocketError.ConnectionRefused)
                    {
                        ConnectionManager.OnLogMessage(String.Format("Error: Could not connect to [{0}:{1}]", aDestIPAddr,
                                                                     aDestIPPort));
                    }
                    else
                    {
                        ConnectionManager.OnLogMessage(String.Format("Error: Socket Exception in OpenInternalConnection; #[{0}] Message: {1}",
                                                                     e.NativeErrorCode, e.Message));
                    }
                }

                this.fSendSocketReady = false;
            }
            catch (Exception e)
            {
                ConnectionManager.OnError(e);
                this.fSendSocketReady = false;
            }

            return this.fSendSocketReady;
        }

        public override string ToString()
        {
            // Empty until a non-null ReceptionSocket has been assigned.
            if (fEndPoint == null)
            {
                return "";
            }
            return $"{fEndPoint.Address}:{fEndPoint.Port}";
        }
        #region PROPERTIES

        public Int64 BytesReceived
        {
            get { return this.fBytesReceived; }
            set { this.fBytesReceived = value; }
        }

        public Int64 BytesSent
        {
            get { return this.fBytesSent; }
            set { this.fBytesSent = value; }
        }

        public Boolean Closed
        {
            get { return fClosed; }
            set { fClosed = value; }
        }

        public IPAddress ConnectionSendAddress
        {
            // Throws NullReferenceException if no reception socket has been assigned, because
            // fEndPoint is still null.
            get
            {
                return this.fEndPoint.Address;
            }
        }

        public Int32 ConnectionSendPort
        {
            get
            {
                return this.fEndPoint.Port;
            }
        }

        public long Duration
        {
            // Zero before StartTime is assigned; keeps growing until EndTime is assigned.
            get
            {
                return fStopWatch.ElapsedMilliseconds;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return fEndTime;
            }
            set
            {
                // Stopwatch.Start resumes rather than resets, so assigning StartTime again after
                // EndTime adds to the earlier total. For example, runs of 200 ms and then 300 ms
                // read as 500.
                fStopWatch.Stop();
                fEndTime = value;
            }
        }

        public Byte[] ReceptionBuffer
        {
            get { return this.fReceptionBuffer; }
            set { this.fReceptionBuffer = value; }
        }

        public Socket ReceptionSocket
        {
            get
            {
                return this.fReceptionSocket;
            }
            set
            {
                this.fReceptionSocket = value;
                if (this.fReceptionSocket != null)
                {
                    // The endpoint is read once, at assignment; this cast assumes an IP socket.
                    this.fEndPoint = (IPEndPoint)this.fReceptionSocket.RemoteEndPoint;
                }
                else
                {
                    this.fEndPoint = null;
                }
            }
        }

        public Byte[] SendBuffer
        {
            set { this.fSendBuffer = value; }
            get { return this.fSendBuffer; }
        }

        public Socket SendSocket
        {
            get
            {
                return this.fSendSocket;
            }
        }

        public Boolean SendSocketReady
        {
            get { return this.fSendSocketReady; }
        }

        public Guid ConnectionID
        {
            get { return this.fConnectionID; }
            set { this.fConnectionID = value; }
        }

        public DateTime StartTime
        {
            get
            {
                return fStartTime;
            }
            set
            {
                fStopWatch.Start();
                fStartTime = value;
            }
        }
        #endregion
    }
}
