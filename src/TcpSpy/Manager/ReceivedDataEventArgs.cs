using System;

namespace Daldevel.TcpSpy.Manager
{
    /// <summary>
    /// Bytes read from the client and forwarded to the server ("bytes in").
    /// </summary>
    public class ReceivedDataEventArgs : ConnectionStatusEventArgs
    {
        private byte[] fData;

        public ReceivedDataEventArgs(string aSource, Guid aConnectionID, long aByteReceived, long aByteSent, byte[] aData)
            : base(aSource, aConnectionID, aByteReceived, aByteSent)
        {
            fData = aData;
        }

        public byte[] Data
        {
            get { return fData; }
        }
    }
}
