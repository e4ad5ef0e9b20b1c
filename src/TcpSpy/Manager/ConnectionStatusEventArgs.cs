/*
 * Carries a snapshot of one connection's status to the ConnectionManager events: source text,
 * connection and request IDs, byte counts and timing, all fixed at construction and exposed
 * read-only.
 */
using System;

namespace Daldevel.TcpSpy.Manager
{
    public class ConnectionStatusEventArgs : EventArgs
    {
        private string fSource;
        private Guid fConnectionID;
        private Guid fRequestID;
        private long fByteReceived;
        private long fByteSent;
        private DateTime fStartTime;
        private DateTime fEndTime;
        private long fDuration;

        /// <summary>
        /// The only constructor that sets RequestID.
        /// </summary>
        public ConnectionStatusEventArgs(string aSource, Guid aConnectionID, Guid aRequestID, long aByteReceived, long aByteSent, DateTime aStartTime, DateTime aEndTime, long aDuration)
        {
            fSource = aSource;
            fConnectionID = aConnectionID;
            fByteReceived = aByteReceived;
            fByteSent = aByteSent;        
            fStartTime = aStartTime;
            fEndTime = aEndTime;
            fDuration = aDuration;
            fRequestID = aRequestID;
        }
        /// <summary>
        /// Leaves RequestID at Guid.Empty; ConnectionManager.CloseConnection builds its event
        /// arguments with this overload.
        /// </summary>
        public ConnectionStatusEventArgs(string aSource, Guid aConnectionID, long aByteReceived, long aByteSent, DateTime aStartTime, DateTime aEndTime, long aDuration)
        {
            fSource = aSource;
            fConnectionID = aConnectionID;
            fByteReceived = aByteReceived;
            fByteSent = aByteSent;
            fStartTime = aStartTime;
            fEndTime = aEndTime;
            fDuration = aDuration;
        }
        /// <summary>
        /// For updates without timing: StartTime and EndTime stay DateTime.MinValue, Duration 0 and
        /// RequestID Guid.Empty.
        /// </summary>
        public ConnectionStatusEventArgs(string aSource, Guid aConnectionID, long aByteReceived, long aByteSent)
        {
            fSource = aSource;
            fConnectionID = aConnectionID;
            fByteReceived = aByteReceived;
            fByteSent = aByteSent;
        }

        public long ByteReceived
        {
            get { return fByteReceived; }
        }
        public long ByteSent
        {
            get { return fByteSent; }
        }
        /// <summary>
        /// Returns the connection ID passed to the constructor.
        /// </summary>
        public Guid ConnectionID
        {
            get { return fConnectionID; }
        }
        /// <summary>
        /// Stored exactly as the caller passed it, with no unit conversion here.
        /// </summary>
        public long Duration
        {
            get { return fDuration; }
        }
        public DateTime EndTime
        {
            get { return fEndTime; }
        }
        public Guid RequestID
        {
            get { return fRequestID; }
        }
        public string Source
        {
            get { return fSource; }
        }
        public DateTime StartTime
        {
            get { return fStartTime; }
        }
    }
}
