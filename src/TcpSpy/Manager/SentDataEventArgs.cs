using System;

namespace Daldevel.TcpSpy.Manager
{
    /// <summary>
    /// Bytes read from the server and sent back to the client ("bytes out").
    /// </summary>
    public class SentDataEventArgs : ConnectionStatusEventArgs
    {
        private byte[] fData;

        public SentDataEventArgs(string aSource, Guid aSessionID, long aByteReceived, long aByteSent, byte[] aData)
            : base(aSource, aSessionID, aByteReceived, aByteSent)
        {
            fData = aData;
        }

        public byte[] Data
        {
            get { return fData; }
        }
    }
}
