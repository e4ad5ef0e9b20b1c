/*
 * Forwards TCP traffic between local clients and one destination, reading both directions with
 * asynchronous socket calls. HandleOpenCallBack takes each accepted client, calls
 * OpenInternalConnection with the destination and posts one read on each side.
 * HandleReceivingCallBack then relays client chunks to SendSocket, and HandleSendingCallBack
 * relays SendSocket chunks to the client; each forwards its chunk before posting its own next
 * read. Every chunk is reported to ConnectionManager with running byte counts. With host
 * impersonation on, small client requests have their Host line rewritten from the proxy's own
 * address to the destination's, and can lose their conditional headers. Failures close the
 * connection through ConnectionManager, and aborts, resets and disposed sockets are not reported.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace Daldevel.TcpSpy.Manager
{
    public class ConnectionProxy
    {
        private string fDestinationIP = String.Empty;
        private int fDestinationPort = -1;
        private string fHostInpersonateDestination = String.Empty;
        private string fHostInpersonateSource = String.Empty;
        private int fSourcePort = -1;
        private bool fDisableHttpCache;
        private bool fHostInpersonate;

        public ConnectionProxy(int aSourcePort, string aDestinationIP, int aDestinationPort, bool aHostInpersonate, bool aDisableHttpCache)
        {
            fDestinationIP = aDestinationIP;
            fDestinationPort = aDestinationPort;
            fDisableHttpCache = aDisableHttpCache;
            fHostInpersonate = aHostInpersonate;
            fSourcePort = aSourcePort;

            if(aHostInpersonate)
            {
                fHostInpersonateDestination = "Host: " + aDestinationIP;
                
                if (aDestinationPort != 80)
                {
                    fHostInpersonateDestination = fHostInpersonateDestination + ":" + aDestinationPort;
                }
                fHostInpersonateSource = "Host: 127.0.0.1:" + aSourcePort;
            }
        }

        /// <summary>
        /// Replaces every match of pattern in original without regard to case: it searches
        /// upper-cased copies but copies characters from the original, so text outside the matches
        /// keeps its case.
        /// </summary>
        private static String ReplaceEx(String original, String pattern, String replacement)
        {
            int lCount = 0, thisStart = 0;
            int position;

            String upperString = original.ToUpper();
            String upperPattern = pattern.ToUpper();

            // The buffer fits the most matches that original can hold, each growing by the length
            // difference. With 100 characters, a 20-character pattern and a 25-character
            // replacement, inc is (100 / 20) * 5 = 25 and the buffer holds 125. A shorter
            // replacement gives a negative inc, so Math.Max keeps the buffer at the original
            // length.
            int inc = (original.Length / pattern.Length) * (replacement.Length - pattern.Length);
            char[] chars = new char[original.Length + Math.Max(0, inc)];
            while ((position = upperString.IndexOf(upperPattern, thisStart)) != -1)
            {
                for (int i = thisStart; i < position; ++i)
                {
                    chars[lCount++] = original[i];
                }
                for (int i = 0; i < replacement.Length; ++i)
                {
                    chars[lCount++] = replacement[i];
                }
                // Searching resumes after the match, so matches never overlap and replacement text
                // is never searched again.
                thisStart = position + pattern.Length;
            }

            // With no match, thisStart stays at 0, so the original string comes back unchanged.
            if (thisStart == 0)
            {
                return original;
            }

            for (int i = thisStart; i < original.Length; ++i)
            {
                chars[lCount++] = original[i];
            }
            return new string(chars, 0, lCount);
        }

        /// <summary>
        /// Runs on each completed accept, with the listening socket as the async state. The
        /// accepted client gets a fresh ConnectionDetails with two buffers of BUFFER_SIZE bytes,
        /// and the opening is reported. Both reads are posted only when OpenInternalConnection
        /// succeeds: the client side goes to HandleReceivingCallBack and SendSocket to
        /// HandleSendingCallBack, each with the same details as state.
        /// </summary>
        public void HandleOpenCallBack(IAsyncResult aAsyncResult)
        {
            if (aAsyncResult == null)
            {
                return;
            }

            ConnectionDetails lConnectionDetails = new ConnectionDetails();

            try
            {
                Socket lParentSocket = (Socket)aAsyncResult.AsyncState;

                lConnectionDetails.ReceptionSocket = lParentSocket.EndAccept(aAsyncResult);
                lConnectionDetails.ReceptionBuffer = new Byte[ConnectionManager.BUFFER_SIZE];
                lConnectionDetails.SendBuffer = new Byte[ConnectionManager.BUFFER_SIZE];
                lConnectionDetails.StartTime = DateTime.Now;

                ConnectionManager.OnConnectionOpened(new ConnectionStatusEventArgs(lConnectionDetails.ConnectionSendAddress.ToString(),
                    lConnectionDetails.ConnectionID, lConnectionDetails.BytesReceived, lConnectionDetails.BytesSent,
                    lConnectionDetails.StartTime, lConnectionDetails.EndTime, 0));

                if (lConnectionDetails.OpenInternalConnection(fDestinationIP, fDestinationPort))
                {
                    lConnectionDetails.ReceptionSocket.BeginReceive(lConnectionDetails.ReceptionBuffer, 0, lConnectionDetails.ReceptionBuffer.Length, 
                        SocketFlags.None, HandleReceivingCallBack, lConnectionDetails);
                    lConnectionDetails.SendSocket.BeginReceive(lConnectionDetails.SendBuffer, 0, lConnectionDetails.SendBuffer.Length, 
                        SocketFlags.None, HandleSendingCallBack, lConnectionDetails);
                }
                else
                {
                    ConnectionManager.CloseConnection(lConnectionDetails);
                }
            }
            catch (SocketException e)
            {
                ConnectionManager.CloseConnection(lConnectionDetails);
                // Aborted and reset connections are closed without being reported; other socket
                // errors are closed and reported.
                if (e.NativeErrorCode != (Int32)SocketError.ConnectionAborted && e.NativeErrorCode != (Int32)SocketError.ConnectionReset)
                {
                    ConnectionManager.OnError(e);
                }
            }
            catch (Exception e)
            {
                ConnectionManager.CloseConnection(lConnectionDetails);
                // An ObjectDisposedException closes the connection without a report.
                if (!(e is ObjectDisposedException))
                {
                    ConnectionManager.OnError(e);
                }
            }
            finally
            {
                // Whatever became of this client, the next accept is posted so the listener keeps
                // taking clients, passing the listening socket on as state again. Once Stop has
                // closed it, none follows.
                try
                {
                    ((Socket)aAsyncResult.AsyncState).BeginAccept(HandleOpenCallBack, aAsyncResult.AsyncState);
                }
                catch (ObjectDisposedException)
                { }
                catch (SocketException e)
                {
                    ConnectionManager.OnError(e);
                }
            }
        }

        /// <summary>
        /// Completes a read from the client and relays it to SendSocket. A failed EndReceive marks
        /// the connection for closing in the finally block and leaves lBytesRead at 0, so no data
        /// is relayed. A read of zero bytes with nothing Available closes the connection at once.
        /// </summary>
        public void HandleReceivingCallBack(IAsyncResult aAsyncResult)
        {
            if (aAsyncResult == null)
            {
                return;
            }

            ConnectionDetails lConnectionDetails = (ConnectionDetails)aAsyncResult.AsyncState;
            bool lNeedToCloseConnection = false;
            try
            {
                int lBytesRead = 0;
                try
                {
                    // A client socket that is no longer connected ends the connection here,
                    // without EndReceive being called.
                    if(!lConnectionDetails.ReceptionSocket.Connected)
                    {
                        ConnectionManager.CloseConnection(lConnectionDetails);
                        return;
                    }
                    lBytesRead = lConnectionDetails.ReceptionSocket.EndReceive(aAsyncResult);
                }
                catch(Exception)
                {
                    lNeedToCloseConnection = true;
                }

                if (lConnectionDetails.ReceptionSocket.Available == 0 && lBytesRead == 0)
                {
                    ConnectionManager.CloseConnection(lConnectionDetails);
                    return;
                }

                if (lBytesRead != 0)
                {
                    // BytesReceived counts the bytes as read, before any rewriting below changes
                    // their length.
                    lConnectionDetails.BytesReceived = lConnectionDetails.BytesReceived + lBytesRead;
                    var lData = new Byte[lBytesRead];
                    Array.Copy(lConnectionDetails.ReceptionBuffer, lData, lBytesRead);

                    if (HostInpersonate && lBytesRead < 1024)
                    {
                        string lText = Encoding.UTF8.GetString(lData);
                        if (lText.StartsWith("Get", StringComparison.InvariantCultureIgnoreCase) ||
                            lText.StartsWith("Post", StringComparison.InvariantCultureIgnoreCase) ||
                            lText.IndexOf(HostInpersonateSource, StringComparison.InvariantCultureIgnoreCase) > -1)
                        {
                            // Chunks matched only by their verb still go through ReplaceEx, which
                            // returns them unchanged when the Host line is absent.
                            lText = ReplaceEx(lText, HostInpersonateSource, HostInpersonateDestination);
                            if (DisableHttpCache)
                            {
                                lText = RemoveHttpCache(lText);
                            }
                            lData = Encoding.UTF8.GetBytes(lText);
                        }
                    }

                    Exception lLastException = null;
                    // Listeners see the chunk as it will be forwarded, rewritten or not.
                    ConnectionManager.OnConnectionStatusChanged(new ReceivedDataEventArgs(lConnectionDetails.ConnectionSendAddress.ToString(), 
                            lConnectionDetails.ConnectionID, lConnectionDetails.BytesReceived, lConnectionDetails.BytesSent, lData));
    
                    try
                    {
                        // The chunk is forwarded before the next read is posted, so that a next
                        // chunk, read on another thread, cannot overtake it. Both calls are
                        // attempted, and the last failure is rethrown so the outer handlers close
                        // the connection.
                        lConnectionDetails.SendSocket.BeginSend(
                            lData, 0, lData.Length, 
                            SocketFlags.None, HandleSendCallback, lConnectionDetails.SendSocket);
                    }
                    catch (Exception e)
                    {
                        lLastException = e;
                    }

                    try
                    {
                        lConnectionDetails.ReceptionSocket.BeginReceive(lConnectionDetails.ReceptionBuffer, 0, lConnectionDetails.ReceptionBuffer.Length,
                                SocketFlags.None, HandleReceivingCallBack, lConnectionDetails);
                    }
                    catch(Exception e)
                    {
                        lLastException = e;
                    }

                    if(lLastException != null)
                    {
                        // The rethrown exception lands in the handlers below. They mark the
                        // connection for closing and report the failure unless it is an abort, a
                        // reset or a disposed socket.
                        throw lLastException;
                    }
                }
            }
            catch (SocketException e)
            {
                lNeedToCloseConnection = true;
                if (e.NativeErrorCode != (Int32)SocketError.ConnectionAborted && e.NativeErrorCode != (Int32)SocketError.ConnectionReset)
                {
                    ConnectionManager.OnError(e);
                }
            }
            catch (Exception e)
            {
                lNeedToCloseConnection = true;
                if (!(e is ObjectDisposedException))
                {
                    ConnectionManager.OnError(e);
                }
            }
            finally
            {
                if (lNeedToCloseConnection)
                {
                    ConnectionManager.CloseConnection(lConnectionDetails);
                }
            }
        }

        /// <summary>
        /// Completes a read from SendSocket and relays it to the client socket, using the same
        /// details as state as the client direction.
        /// </summary>
        public void HandleSendingCallBack(IAsyncResult aResult)
        {
            if (aResult == null)
            {
                return;
            }

            ConnectionDetails lConnectionDetails = (ConnectionDetails)aResult.AsyncState;
            try
            {
                int lBytesRead = 0;
                try
                {
                    lBytesRead = lConnectionDetails.SendSocket.EndReceive(aResult);
                }
                catch(Exception)
                {
                    // A failed read from the server ends the connection, unless it is closed
                    // already: its sockets are then disposed, which fails this read.
                    if (!lConnectionDetails.Closed)
                    {
                        ConnectionManager.CloseConnection(lConnectionDetails);
                    }
                    return;
                }                

                if (lConnectionDetails.SendSocket.Available == 0 && lBytesRead == 0)
                {
                    // The server closed: the client's side is half-closed, so the client reads
                    // until the end, and its own close ends the connection.
                    lConnectionDetails.ReceptionSocket.Shutdown(SocketShutdown.Send);
                    return;
                }

                if (lBytesRead != 0)
                {
                    // BytesSent counts the bytes read from SendSocket, the mirror of BytesReceived
                    // on the client side.
                    lConnectionDetails.BytesSent = lConnectionDetails.BytesSent + lBytesRead;
                    var lData = new Byte[lBytesRead];
                    Array.Copy(lConnectionDetails.SendBuffer, lData, lBytesRead);

                    ConnectionManager.OnConnectionStatusChanged(new SentDataEventArgs(lConnectionDetails.ConnectionSendAddress.ToString(), 
                        lConnectionDetails.ConnectionID, lConnectionDetails.BytesReceived, lConnectionDetails.BytesSent, lData));

                    Exception lLastException = null;
                    // Sent before the next read is posted, so the server's close, read next, cannot
                    // half-close the client's side before the chunk is on its way.
                    try
                    {
                        lConnectionDetails.ReceptionSocket.Send(lData);
                    }
                    catch (Exception e)
                    {
                        lLastException = e;
                    }

                    try
                    {
                        lConnectionDetails.SendSocket.BeginReceive(lConnectionDetails.SendBuffer, 0, lConnectionDetails.SendBuffer.Length,
                            SocketFlags.None, HandleSendingCallBack, lConnectionDetails);
                    }
                    catch(Exception e)
                    {
                        lLastException = e;
                    }

                    if (lLastException != null)
                    {
                        throw lLastException;
                    }
                }
            }
            catch (SocketException e)
            {
                // Socket failures close the connection at once and report only errors other than
                // aborts and resets; any other exception closes it too and is reported unless it
                // is an ObjectDisposedException.
                ConnectionManager.CloseConnection(lConnectionDetails);
                if (e.NativeErrorCode != (Int32)SocketError.ConnectionAborted && e.NativeErrorCode != (Int32)SocketError.ConnectionReset)
                {
                    ConnectionManager.OnError(e);
                }
            }
            catch (Exception e)
            {
                ConnectionManager.CloseConnection(lConnectionDetails);
                if (!(e is ObjectDisposedException))
                {
                    ConnectionManager.OnError(e);
                }
            }
        }

        /// <summary>
        /// Completes the BeginSend to SendSocket posted by HandleReceivingCallBack; a failure is
        /// reported through ConnectionManager.OnError, and nothing here closes the connection.
        /// </summary>
        void HandleSendCallback(IAsyncResult ar)
        {
            Socket lSocket = (Socket)ar.AsyncState;
            try
            {
                lSocket.EndSend(ar);
            }
            catch (Exception e)
            {
                ConnectionManager.OnError(e);
            }
        }

        /// <summary>
        /// Drops every blank line and every line starting with "If-", such as If-None-Match, so the
        /// server cannot answer with a conditional response. One blank line is appended at the end,
        /// so "GET / HTTP/1.1\r\nIf-None-Match: x\r\n\r\n" becomes "GET / HTTP/1.1\r\n\r\n".
        /// Only the header is filtered: a body after the first blank line follows unchanged. A
        /// chunk without that blank line holds only part of the header: no blank line is appended
        /// and its last, unfinished line follows unchanged.
        /// </summary>
        static string RemoveHttpCache(string aStr)
        {
            int lBodyStart = aStr.IndexOf("\r\n\r\n");
            // Without a blank line, the header is taken to end after the last '\n'. For example,
            // "GET / HTTP/1.1\r\nIf-Match: a\r\nAcc" keeps "GET / HTTP/1.1\r\n" and passes "Acc"
            // on unchanged.
            int lHeaderEnd = lBodyStart < 0 ? aStr.LastIndexOf('\n') + 1 : lBodyStart;
            // Turning every "\r\n" into "\n" lets one split handle both endings; the empty string
            // after a final separator is dropped by the blank-line test below, like any blank
            // line.
            string[] lStrs = aStr.Substring(0, lHeaderEnd).Replace("\r\n", "\n").Split('\n');
            StringBuilder lSb = new StringBuilder();
            foreach (string lStr in lStrs)
            {
                if (!String.IsNullOrEmpty(lStr) && !lStr.StartsWith("If-", StringComparison.InvariantCultureIgnoreCase))
                {
                    lSb.Append(lStr);
                    lSb.Append("\r\n");
                }
            }
            if (lBodyStart >= 0)
            {
                lSb.Append("\r\n");
            }
            // When there is a blank line, its four characters are skipped, since one blank line
            // was appended already.
            return lSb.ToString() + aStr.Substring(lBodyStart < 0 ? lHeaderEnd : lBodyStart + 4);
        }

        public string DestinationIP
        {
            get { return fDestinationIP; }
            set { fDestinationIP = value; }
        }

        public int DestinationPort
        {
            get { return fDestinationPort; }
            set { fDestinationPort = value; }
        }

        public bool DisableHttpCache
        {
            get { return fDisableHttpCache; }
        }

        public bool HostInpersonate
        {
            get { return fHostInpersonate; }
            set { fHostInpersonate = value; }
        }

        public string HostInpersonateDestination
        {
            get { return fHostInpersonateDestination; }
        }

        public string HostInpersonateSource
        {
            get { return fHostInpersonateSource; }
        }

        public int SourcePort
        {
            get { return fSourcePort; }
            set { fSourcePort = value; }
        }
    }
}
