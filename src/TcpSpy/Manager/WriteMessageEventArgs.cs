/*
 * Carries one text message to an event's handlers; the message is set when the object is built and
 * only read afterwards.
 */
using System;

namespace Daldevel.TcpSpy.Manager
{
    public class WriteMessageEventArgs : EventArgs
    {
        private string fMessage;

        public WriteMessageEventArgs(string aMessage)
        {
            fMessage = aMessage;
        }

        public string Message
        {
            get { return fMessage; }
        }
    }
}
