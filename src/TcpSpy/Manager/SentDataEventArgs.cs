using System;

namespace Daldevel.TcpSpy.Manager
{
    /// <summary>
    /// Bytes read from the server and sent back to the client ("bytes out").
    /// </summary>
    public class SentDataEventArgs : ConnectionStatusEventArgs
    {
        private byte[] fData;

        public SentDataEventArgs(string aSource, Guid aConnectionID, long aByteReceived, long aByteSent, byte[] aData)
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
