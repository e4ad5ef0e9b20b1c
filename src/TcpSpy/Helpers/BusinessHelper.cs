/*
 * Static helpers for captured TCP traffic. They render bytes as a hex dump, cut the HTTP header
 * out of raw bytes and read its URL, SOAPAction and Content-Type, inflate gzip or deflate bodies
 * to text, and indent XML. Others join chunk lists, resolve a host with a cache, and resend a
 * request to the configured destination. Most decoding uses Options.CurrentEncoding, so results
 * follow that setting; GetDataString always uses UTF-8. The header functions form a chain:
 * PrepareHttpHeader cuts the header via ExtractHttpHeader and splits it into lines, which the
 * string[] overloads then scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;

using Daldevel.TcpSpy.Business;
using Daldevel.TcpSpy.Manager;
using static Daldevel.TcpSpy.Manager.Core;

namespace Daldevel.TcpSpy.Helpers
{
	internal static class BusinessHelper
	{
		/// <summary>
		/// Trims the line and returns the text before the first space, so " /index.html HTTP/1.1"
		/// gives "/index.html". A line with no space gives "".
		/// </summary>
		private static string ExtractUrl(string aLine)
		{
			aLine = aLine.Trim();
			int pos = aLine.IndexOf(" ");
			if (pos > -1)
			{
				return aLine.Substring(0, pos);
			}
			return "";
		}

		/// <summary>
		/// Caches resolved addresses, keyed by the exact string passed to GetIPAddress; entries are
		/// never removed.
		/// </summary>
		private static Hashtable fHostNames = new Hashtable();

		/// <summary>
		/// Each output row has the row offset as four hex digits (row times 16), up to 16 bytes as
		/// two hex digits each, then '|' and a text column. In the text column, ASCII letters,
		/// digits and punctuation appear as themselves and every other byte appears as '.'. A
		/// negative length means the whole array, and a larger length is clamped to the array.
		/// </summary>
		public static string BytesToHexString(byte[] aData, int aDataLength)
		{
			int cRow = 0;
			int cPosition = 0;
			StringBuilder aOutput = new StringBuilder();
			StringBuilder aText;

			// table string conversion
			if (aData == null)
			{
				return "";
			}

			if (aDataLength < 0)
			{
				aDataLength = aData.Length;
			}
			else
			{
				aDataLength = Math.Min(aData.Length, aDataLength);
			}

			// A length of 0, including an empty array, skips the loop and returns "".
			while (cPosition != aDataLength)
			{
				aOutput.Append(String.Format("{0} ", (cRow * 16).ToString("X4")));
				aText = new StringBuilder();

				int cCount;
				for (cCount = 0; cCount < 16; cCount++)
				{
					if (aData[cPosition] < 128)
					{
						char c = (char) aData[cPosition];
						if (Char.IsLetterOrDigit(c) || Char.IsPunctuation(c))
						{
							aText.Append(Char.ToString(c));
						}
						else
						{
							aText.Append(".");
						}
					}
					else
					{
						aText.Append(".");
					}

					aOutput.Append(String.Format("{0} ", aData[cPosition++].ToString("X2")));

					if (cPosition == aDataLength)
						break;
				}

				// Pads the hex column of a short last row so its '|' lines up. With 5 bytes, the
				// loop breaks at cCount 4 and adds 11 blank slots, making 16 slots in all.
				if (cCount < 16)
				{
					for (int i = cCount + 1; i < 16; i++)
					{
						aOutput.Append("   ");
					}
				}

				aOutput.Append(String.Format("|{0}\n", aText.ToString()));

				cRow += 1;
			}

			return aOutput.ToString();
		}

		/// <summary>
		/// Inflates raw deflate data in 4 KB reads and decodes each read with the current encoding.
		/// leaveOpen is true because the outer using block already disposes the memory stream.
		/// </summary>
		public static string DeflateDecompressAsString(byte[] aData)
		{
			if (aData == null || aData.Length == 0) return "";

			using (MemoryStream aMemoryStreamCompressed = new MemoryStream())
			{
				aMemoryStreamCompressed.Write(aData, 0, aData.Length);
				aMemoryStreamCompressed.Position = 0;

				Encoding aEncoding = Options.CurrentEncoding;
				DeflateStream aDeflateStream = new DeflateStream(aMemoryStreamCompressed, CompressionMode.Decompress, true);
				using (aDeflateStream)
				{
					int cBufferByteCount = 4096;
					byte[] aBuffer = new byte[cBufferByteCount];
					StringBuilder aDecompressedText = new StringBuilder();

					while (true)
					{
						cBufferByteCount = aDeflateStream.Read(aBuffer, 0, aBuffer.Length);
						if (cBufferByteCount <= 0) break;
						aDecompressedText.Append(aEncoding.GetString(aBuffer, 0, cBufferByteCount));
					}

					return aDecompressedText.ToString();
				}
			}
		}

		/// <summary>
		/// Only the first 1024 bytes are searched, so a header whose blank line (CRLF CRLF) falls
		/// beyond them gives "".
		/// </summary>
		public static string ExtractHttpHeader(byte[] aReceivedData)
		{
			// verify null or empty
			if (aReceivedData == null || aReceivedData.Length == 0)
			{
				return "";
			}

			// encoding text
			Encoding aEncoding = Options.CurrentEncoding;
			byte[] aBuffer;

			// keep only first 1024 bytes
			if (aReceivedData.Length > 1024)
			{
				aBuffer = new byte[1024];
				Array.Copy(aReceivedData, aBuffer, 1024);
				aReceivedData = aBuffer;
			}

			string aText = aEncoding.GetString(aReceivedData);
			int position = aText.IndexOf("\r\n\r\n");

			// verify if we really found a http header
			if (position < 0)
			{
				return "";
			}

			return aText.Substring(0, position);
		}

		/// <summary>
		/// Returns the path of the SOAPAction URI without its leading slash, or the raw value if it
		/// does not parse; returns the whole SOAPAction value when FlattenWebMethodName is off.
		/// </summary>
		public static string ExtractSoapAction(string aLine)
		{
			if (!aLine.StartsWith("SOAPAction:", StringComparison.InvariantCultureIgnoreCase))
			{
				return "";
			}

			// 11 is the length of "SOAPAction:". Quotes are removed from both ends of the value.
			string aSoapAction = aLine.Substring(11, aLine.Length - 11).Trim().TrimEnd('"');
			string aSoapActionURL = aSoapAction.TrimStart('"');
			string aFlatMethodName;
			if (Options.FlattenWebMethodName)
			{
				// new Uri throws on relative or malformed text, and the catch then keeps the raw
				// value.
				try
				{
					// extract a flat name
					Uri aSoapActionUri = new Uri(aSoapActionURL);
					aFlatMethodName = aSoapActionUri.LocalPath.TrimStart('/');
				}
				catch
				{
					//use the classic name
					aFlatMethodName = aSoapActionURL;
				}
			}
			else
			{
				return aSoapActionURL;
			}

			return aFlatMethodName;
		}

		public static string ExtractWebContentType(string aLine, out string aCharSet)
		{
			aCharSet = "";
			if (!aLine.StartsWith("Content-Type:", StringComparison.InvariantCultureIgnoreCase))
			{
				return "";
			}

			// 13 is the length of "Content-Type:".
			string aRawContentType = aLine.Substring(13, aLine.Length - 13).Trim().TrimEnd('"');
			string aContentType = aRawContentType.TrimStart('"');

			// The value is split at "charset=": "text/xml; charset=utf-8" gives "text/xml" plus
			// the charset "utf-8". The charset keeps everything after the '=', including any later
			// parameters.
			int pos = aContentType.IndexOf("charset=", StringComparison.InvariantCultureIgnoreCase);
			if (pos > -1)
			{
				aCharSet = aContentType.Substring(pos + 8, aContentType.Length - pos - 8);
				aContentType = aContentType.Substring(0, pos).Trim();
			}

			return aContentType.Trim().TrimEnd(';');
		}

		/// <summary>
		/// The first Content-Type line found wins, and its charset is discarded.
		/// </summary>
		public static string ExtractWebContentType(string[] aPreparedHeaders)
		{
			foreach (string aStr in aPreparedHeaders)
			{
				if (aStr.StartsWith("Content-Type:", StringComparison.InvariantCultureIgnoreCase))
				{
					string aCharSet;
					return ExtractWebContentType(aStr, out aCharSet);
				}
			}

			return "";
		}

		public static string ExtractWebMethodName(string[] aPreparedHeaders)
		{
			foreach (string aStr in aPreparedHeaders)
			{
				if (aStr.StartsWith("SOAPAction:", StringComparison.InvariantCultureIgnoreCase))
				{
					return ExtractSoapAction(aStr);
				}
			}

			return "";
		}

		/// <summary>
		/// Only the first line is read, and only GET or POST requests give a URL. The leading space
		/// left after the method is trimmed by ExtractUrl.
		/// </summary>
		public static string ExtractWebUrl(string[] aPreparedHeaders)
		{
			// verify we have at least one line
			if (aPreparedHeaders.Length > 0)
			{
				string aStr = aPreparedHeaders[0];
				if (aStr.StartsWith("GET", StringComparison.InvariantCultureIgnoreCase))
				{
					return ExtractUrl(aStr.Substring(3));
				}
				else if (aStr.StartsWith("POST", StringComparison.InvariantCultureIgnoreCase))
				{
					return ExtractUrl(aStr.Substring(4));
				}
			}

			return "";
		}

		/// <summary>
		/// Setting XmlResolver to null stops external resources from loading while parsing. LoadXml
		/// throws on malformed input, and the exception reaches the caller.
		/// </summary>
		public static string FormatXml(string aString)
		{
			XmlDocument aXmlDocument = new XmlDocument();
			aXmlDocument.XmlResolver = null;
			aXmlDocument.LoadXml(aString);

			MemoryStream aStream = new MemoryStream();
			try
			{
				XmlTextWriter aXmlWriter = new XmlTextWriter(aStream, Encoding.UTF8);

				try
				{
					aXmlWriter.Formatting = Formatting.Indented;
					aXmlWriter.Indentation = Options.XmlIndentation;
					aXmlWriter.IndentChar = ' ';

					aXmlDocument.Save(aXmlWriter);

					aStream.Position = 0;
					StreamReader aStreamReader = new StreamReader(aStream);

					try
					{
						return aStreamReader.ReadToEnd();
					}
					finally
					{
						aStreamReader.Close();
					}
				}
				finally
				{
					aXmlWriter.Close();
				}
			}
			finally
			{
				aStream.Close();
			}
		}

		/// <summary>
		/// Concatenates aLength whole chunks starting at aStart, in two passes: one to size the
		/// array, one to copy. A length of zero or less means all remaining chunks. With chunks of
		/// 3, 5 and 2 bytes, start 1 and length 0, it joins two chunks into 7 bytes.
		/// </summary>
		public static byte[] GetData(List<byte[]> aDataList, int aStart, int aLength)
		{
			if (aStart < 0)
				aStart = 0;

			if (aLength <= 0)
				aLength = aDataList.Count - aStart;

			int cSize = 0;
			for (int cIndex = 0; cIndex < aLength; cIndex++)
			{
				cSize += aDataList[aStart + cIndex].Length;
			}

			byte[] aData = new byte[cSize];
			int cCopy = 0;
			for (int cIndex = 0; cIndex < aLength; cIndex++)
			{
				Array.Copy(aDataList[aStart + cIndex], 0, aData, cCopy, aDataList[aStart + cIndex].Length);
				cCopy += aDataList[aStart + cIndex].Length;
			}

			return aData;
		}

		/// <summary>
		/// Takes whole chunks from aStart until at least aSize bytes are gathered, then cuts the
		/// result to aSize. With chunks of 3, 5 and 2 bytes and aSize 6, it copies 8 bytes and
		/// returns the first 6. When the chunks never reach aSize, it returns all remaining bytes.
		/// </summary>
		public static byte[] GetDataSize(List<byte[]> aDataList, int aStart, int aSize)
		{
			if (aStart < 0)
				aStart = 0;

			int cSize = 0;
			int cIndex;
			int cLength = aDataList.Count - aStart;
			for (cIndex = 0; cIndex < aDataList.Count - aStart; cIndex++)
			{
				cSize += aDataList[aStart + cIndex].Length;
				if (cSize >= aSize)
				{
					cLength = cIndex + 1;
					break;
				}
			}

			byte[] aData = new byte[cSize];
			int cCopy = 0;
			for (cIndex = 0; cIndex < cLength; cIndex++)
			{
				Array.Copy(aDataList[aStart + cIndex], 0, aData, cCopy, aDataList[aStart + cIndex].Length);
				cCopy += aDataList[aStart + cIndex].Length;
			}

			return BusinessHelper.SubByteArray(aData, 0, Math.Min(aSize, cSize));
		}

		/// <summary>
		/// Each chunk is decoded separately as UTF-8, whatever Options.CurrentEncoding is set to.
		/// </summary>
		public static string GetDataString(List<byte[]> aDataList, int aStart, int aLength)
		{
			if (aStart < 0)
				aStart = 0;

			if (aLength <= 0)
				aLength = aDataList.Count - aStart;

			StringBuilder aResult = new StringBuilder();
			for (int cIndex = 0; cIndex < aLength; cIndex++)
			{
				aResult.Append(Encoding.UTF8.GetString(aDataList[aStart + cIndex]));
			}

			return aResult.ToString();
		}

		/// <summary>
		/// Text that starts with a digit is first parsed as a literal address; a parse failure
		/// falls through to name lookup. Literal addresses return before the cache and are not
		/// stored. A null name reaches the Hashtable indexer, which throws on a null key.
		/// </summary>
		public static IPAddress GetIPAddress(string aDestinationIP)
		{
			IPAddress aAddress = null;

			if (!String.IsNullOrEmpty(aDestinationIP) && aDestinationIP.Length > 0 && Char.IsDigit(aDestinationIP[0]))
			{
				try
				{
					aAddress = IPAddress.Parse(aDestinationIP);
				}
				catch
				{
				}
			}

			if (aAddress == null)
			{
				aAddress = fHostNames[aDestinationIP] as IPAddress;
				if (aAddress == null)
				{
					string aHost = aDestinationIP;

					IPHostEntry aEntry;
					// Three DNS calls are tried in turn, each only after the previous one throws
					// SocketException. The last catches any exception, logs the failure and
					// returns null.
					try
					{
						aEntry = Dns.GetHostEntry(aHost);
					}
					catch (SocketException)
					{
						try
						{
							aEntry = Dns.Resolve(aHost);
						}
						catch (SocketException)
						{
							try
							{
								aEntry = Dns.GetHostByName(aHost);
							}
							catch
							{
								ConnectionManager.OnLogMessage(String.Format("Error: Unable to resolve {0}.", aHost));
								return null;
							}
						}
					}

					// When DNS returns several addresses, the one whose text equals the requested
					// string is preferred; otherwise the first is used.
					int index = 0;
					if (aEntry.AddressList.Length > 1)
					{
						for (int i = 0; i < aEntry.AddressList.Length; i++)
						{
							if (aEntry.AddressList[i].ToString() == aHost)
							{
								index = i;
								break;
							}
						}
					}

					aAddress = aEntry.AddressList[index];

					fHostNames[aDestinationIP] = aAddress;
				}
			}

			return aAddress;
		}

		/// <summary>
		/// Works like DeflateDecompressAsString but expects gzip framing.
		/// </summary>
		public static string GzipDecompressAsString(byte[] aData)
		{
			if (aData == null || aData.Length == 0) return "";

			using (MemoryStream aMemoryStreamCompressed = new MemoryStream())
			{
				aMemoryStreamCompressed.Write(aData, 0, aData.Length);
				aMemoryStreamCompressed.Position = 0;

				Encoding aEncoding = Options.CurrentEncoding;
				GZipStream aGZipStream = new GZipStream(aMemoryStreamCompressed, CompressionMode.Decompress, true);
				using (aGZipStream)
				{
					int cBufferByteCount = 4096;
					byte[] aBuffer = new byte[cBufferByteCount];
					StringBuilder aDecompressedText = new StringBuilder();

					while (true)
					{
						cBufferByteCount = aGZipStream.Read(aBuffer, 0, aBuffer.Length);
						if (cBufferByteCount <= 0) break;
						aDecompressedText.Append(aEncoding.GetString(aBuffer, 0, cBufferByteCount));
					}

					return aDecompressedText.ToString();
				}
			}
		}

		/// <summary>
		/// Decodes at most 1024 bytes and matches only the HTTP/1.1 status line, ignoring case.
		/// </summary>
		public static bool IsHttp100Continue(byte[] aBytes)
		{
			string aHeader = Options.CurrentEncoding.GetString(aBytes, 0, Math.Min(aBytes.Length, 1024));
			return aHeader.StartsWith("HTTP/1.1 100 Continue", StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Turns CRLF into LF and splits on LF. When no header is found, the result is a single
		/// empty string.
		/// </summary>
		public static string[] PrepareHttpHeader(byte[] aReceivedData)
		{
			string aHeader = ExtractHttpHeader(aReceivedData).Replace("\r\n", "\n");
			return aHeader.Split('\n');
		}

		/// <summary>
		/// Reads until the server closes the connection, which the half-close after the request
		/// asks a keep-alive server to do.
		/// </summary>
		public static string ReSubmit(string aRequest)
		{
			// When resolution fails, ReSubmit returns "" without connecting.
			IPAddress aAddress = BusinessHelper.GetIPAddress(Options.DestinationIP);
			if (aAddress == null) return "";

			IPEndPoint aEndPoint = new IPEndPoint(aAddress, Options.DestinationPort);

			using (Socket aSocket = new Socket(aEndPoint.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
			{
				// Connect sits outside the try, so a refused connection throws to the caller; the
				// using block still disposes the socket.
				aSocket.Connect(aEndPoint);

				try
				{
					byte[] aData = Options.CurrentEncoding.GetBytes(aRequest);
					byte[] aBuffer = new byte[1024];

					aSocket.Send(aData, aData.Length, SocketFlags.None);
					// The answer is read until the server closes: say no more requests follow, or a
					// keep-alive server holds the connection (and the UI thread) open.
					aSocket.Shutdown(SocketShutdown.Send);

					StringBuilder aBuilder = new StringBuilder();

					int cCount;
					do
					{
						// Receive returns 0 once the server has closed, which ends the loop. Each
						// 1 KB read is decoded on its own.
						cCount = aSocket.Receive(aBuffer, aBuffer.Length, SocketFlags.None);
						aBuilder.Append(Options.CurrentEncoding.GetString(aBuffer, 0, cCount));
					}
					while (cCount > 0);

					return aBuilder.ToString();
				}
				finally
				{
					aSocket.Close();
				}
			}
		}

		/// <summary>
		/// The length is clamped to the bytes available after aStart: a 10-byte source with start 7
		/// and length 5 gives 3 bytes. A start equal to the source length gives an empty array.
		/// </summary>
		public static byte[] SubByteArray(byte[] aSource, int aStart, int aLenght)
		{
			aLenght = Math.Min(aSource.Length - aStart, aLenght);

			byte[] aResult = new byte[aLenght];
			if (aLenght > 0)
			{
				Array.Copy(aSource, aStart, aResult, 0, aLenght);
			}

			return aResult;
		}

	}
}
