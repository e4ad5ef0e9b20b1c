/*
 * An exception type that passes only its message to the base Exception.
 */
using System;

namespace Daldevel.TcpSpy
{
    class TcpSpyException : Exception
    {
        public TcpSpyException(string aMessage)
            : base(aMessage)
        { }
    }
}
