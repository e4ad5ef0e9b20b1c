/*
 * Turns the text of one captured HTTP header block into typed fields. ExtractHeader cuts the
 * header text out of the first buffered bytes of a capture, and assigning that text to Value runs
 * Parse. Parse sorts the first line into a response, GET or POST, then scans the remaining lines
 * for content type, charset, cookie, length, connection mode and SOAP action.
 * Core.Options.CurrentEncoding is used both to decode the bytes and to measure HeaderLength.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Daldevel.TcpSpy.Manager;
using Daldevel.TcpSpy.Helpers;

namespace Daldevel.TcpSpy.Business
{
    /// <summary>
    /// Parsed view of one HTTP header block. Assigning Value resets the parsed fields but Url and
    /// WebMethodName, and reparses at once. The other setters only overwrite a single field.
    /// </summary>
    public class HttpHeader
    {
        #region Fields
        /// <summary>
        /// Stays -1 until Value is first assigned; Parse then sets 0 and keeps it unless a
        /// Content-Length line follows.
        /// </summary>
        private int fContentLength = -1;
        private string fCharSet;
        private string fContentType = "";
        private int fHttpCode;
        private string fContentEncoding;
        private HttpConnection fConnection;
        private string fCookie;
        /// <summary>
        /// After Parse this is -1 when the first line is not recognized, otherwise the byte count
        /// of the whole Value.
        /// </summary>
        private int fHeaderLength;
        private HttpType fHttpType;
        private string fUrl = "";
        private string fValue;
        private string fWebMethodName = "";
        #endregion

        #region Private Methods
        /// <summary>
        /// Reads the status code after the protocol token: " 200 OK" trims to "200 OK", the first
        /// space is at index 3 and "200" parses to 200. A bare "200" has no space and gives 0, as
        /// does non-numeric text, since the parse failure is swallowed.
        /// </summary>
        private static int ExtractCode(string aLine)
        {
            aLine = aLine.Trim();

            int startPos = aLine.IndexOf(" ");

            if (startPos > -1)
            {
                try
                {
                    return int.Parse(aLine.Substring(0, startPos));
                }
                catch
                { }
            }

            return 0;
        }
        /// <summary>
        /// Takes the first word after the method: " /index.html HTTP/1.1" trims to "/index.html
        /// HTTP/1.1" and gives "/index.html"; a line with no protocol token after the URL gives "".
        /// </summary>
        private static string ExtractUrl(string aLine)
        {
            aLine = aLine.Trim();

            int startPos = aLine.IndexOf(" ");

            if (startPos > -1)
            {
                return aLine.Substring(0, startPos);
            }

            return "";
        }
        private void Parse()
        {
            fCharSet = "";
            fHttpCode = 0;
            fContentType = "";
            fContentEncoding = "";
            fConnection = HttpConnection.None;
            fCookie = "";
            fHttpType = HttpType.None;
            fHeaderLength = -1;
            ContentLength = 0;
            
            // Normalizing CRLF first lets one split handle both line endings; the trailing blank
            // lines become empty entries that match no header below.
            string[] lines = fValue.Replace("\r\n", "\n").Split(new char[] { '\n' });

            if (lines.Length == 0)
            {
                return;
            }

            string line = lines[0];


            // Matching is a case-insensitive prefix test, so a line such as "HTTP/1.0 200 OK"
            // falls to the final else; Substring(8) drops exactly the eight characters of
            // "HTTP/1.1".
            if (line.StartsWith("HTTP/1.1", StringComparison.InvariantCultureIgnoreCase))
            {
                fHttpType = HttpType.Response;
                fHttpCode = ExtractCode(line.Substring(8));
            }
            else if (line.StartsWith("GET", StringComparison.InvariantCultureIgnoreCase))
            {
                fHttpType = HttpType.Get;
                fUrl = ExtractUrl(line.Substring(3));
            }
            else if (line.StartsWith("POST", StringComparison.InvariantCultureIgnoreCase))
            {
                fHttpType = HttpType.Post;
                fUrl = ExtractUrl(line.Substring(4));
            }
            else
            {
                // Any other first line leaves the fields reset above at their reset values.
                return;
            }
            fHeaderLength = Core.Options.CurrentEncoding.GetByteCount(fValue);

            for (int i = 1; i < lines.Length; i++)
            {
                line = lines[i];

                // Header names match as case-insensitive line prefixes; a repeated header
                // overwrites the earlier value, and empty results from the helper keep the reset
                // value.
                if (line.StartsWith("Content-Type:", StringComparison.InvariantCultureIgnoreCase))
                {
                    string aCharSet;

                    string value = BusinessHelper.ExtractWebContentType(line, out aCharSet);

                    if (!string.IsNullOrEmpty(value))
                    {
                        fContentType = value;
                    }

                    if (!string.IsNullOrEmpty(aCharSet))
                    {
                        fCharSet = aCharSet;
                    }
                }
                else if (line.StartsWith("Cookie:", StringComparison.InvariantCultureIgnoreCase))
                {
                        // Keeps everything after "Cookie:", including the leading space.
                        fCookie = line.Substring(7);
                }
                else if (line.StartsWith("Content-Length:", StringComparison.InvariantCultureIgnoreCase))
                {
                    // int.Parse accepts the surrounding spaces, so "Content-Length: 1024" gives
                    // 1024; a non-numeric value throws FormatException out of the Value setter.
                    fContentLength = int.Parse(line.Substring(15));
                }
                else if (line.StartsWith("Connection:", StringComparison.InvariantCultureIgnoreCase))
                {
                    string value = line.Substring(11).Trim();

                    if (string.Equals(value, "close", StringComparison.InvariantCultureIgnoreCase))
                    {
                        fConnection = HttpConnection.Close;
                    }
                    else if (string.Equals(value, "keep-alive", StringComparison.InvariantCultureIgnoreCase))
                    {
                        fConnection = HttpConnection.KeepAlive;
                    }
                }
                else if (line.StartsWith("SoapAction:", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Parse never resets this, so a header without the line keeps the previous
                    // Value's method name.
                    fWebMethodName = BusinessHelper.ExtractSoapAction(line);
                }
            }
        }
        #endregion

        #region Public Methods
        public static string ExtractHeader(List<byte[]> aData)
        {
            string first = "";

            string allData = Core.Options.CurrentEncoding.GetString
                (
                    BusinessHelper.GetDataSize(aData, 0, 1024)
                );

            int endpos = allData.IndexOf("\r\n\r\n");

            if (endpos > 0)
            {
                first = allData.Substring(0, endpos) + "\r\n\r\n";

                allData = allData.Substring(endpos + 4);

                // The next block is appended only when its own terminator is present. For
                // "HTTP/1.1 100 Continue\r\n\r\nHTTP/1.1 200 OK\r\n...\r\n\r\n" both blocks are
                // returned, and Parse on that text reads HttpCode 100 from the first line.
                if (first.StartsWith("HTTP/1.1 100 Continue"))
                {
                    endpos = allData.IndexOf("\r\n\r\n");

                    if (endpos > 0)
                    {
                        first = first + allData.Substring(0, endpos) + "\r\n\r\n";
                    }
                }
            }

            return first;
        }
        #endregion

        #region Propererties
        public string CharSet
        {
            get { return fCharSet; }
            set { fCharSet = value; }
        }
        public int HttpCode
        {
            get { return fHttpCode; }
            set { fHttpCode = value; }
        }
        public string Cookie
        {
            get { return fCookie; }
            set { fCookie = value; }
        }
        public int ContentLength
        {
            get { return fContentLength; }
            set { fContentLength = value; }
        }
        public string ContentType
        {
            get { return fContentType; }
            set { fContentType = value; }
        }
        public string ContentEncoding
        {
            get { return fContentEncoding; }
            set { fContentEncoding = value; }
        }
        public HttpConnection Connection
        {
            get { return fConnection; }
            set { fConnection = value; }
        }
        public int HeaderLength
        {
            get { return fHeaderLength; }
            set { fHeaderLength = value; }
        }
        public HttpType HttpType
        {
            get { return fHttpType; }
            set { fHttpType = value; }
        }
        public string Url
        {
            get { return fUrl; }
            set { fUrl = value; }
        }
        public string Value
        {
            get { return fValue; }
            set 
            {
                fValue = value;

                // Assigning null stores it, resets the parsed fields and then throws
                // NullReferenceException from Replace.
                Parse(); 
            }
        }
        public string WebMethodName
        {
            get { return fWebMethodName; }
            set { fWebMethodName = value; }
        }
        #endregion
    }
}
