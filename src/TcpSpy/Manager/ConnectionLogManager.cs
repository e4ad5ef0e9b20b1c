/*
 * Appends a text record of each closed connection to the output file named in Core.Options, but
 * only while logging is switched on. LogConnectionClosed first checks that the target folder
 * exists. It then builds one header line for the connection and one indented line per request,
 * numbered from 1. Finally it writes them in a single append. FileName and the folder check read
 * the same option.
 */
using System.Text;
using System.Windows.Forms;
using System.IO;
using Daldevel.TcpSpy.Business;

namespace Daldevel.TcpSpy.Manager
{
	static internal class ConnectionLogManager
	{
		public static bool Enabled
		{
			get
			{
				return fEnabled;
			}
			set
			{
				fEnabled = value;
			}
		}
		/// <summary>
		/// Returns at once while Enabled is false, which is the starting state.
		/// </summary>
		public static void LogConnectionClosed(ConnectionView aConnectionView)
		{
			if (Enabled == false)
				return;

			// Only the folder is checked: a missing folder skips this entry with a message instead
			// of an IO exception, while a missing file is created by AppendAllText. A bare file
			// name lies in the current folder.
			if (Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(Core.Options.OutputFileName))) == false)
			{
				Core.FrmMain.LogMessage(string.Format("Unable to log in file: [{0}]", Core.Options.OutputFileName));
				return;
			}

            StringBuilder lStringBuilder = new StringBuilder();
			// Entry header
			lStringBuilder.Append(aConnectionView.StartTime.ToString());
			lStringBuilder.Append("|");
			
			// Entry line
            lStringBuilder.Append(aConnectionView.Source);
			lStringBuilder.Append("|");
			// Numbers are right-aligned in fixed widths so columns line up across entries; PadLeft
			// never truncates, so a longer value widens its line instead.
			lStringBuilder.Append(aConnectionView.BytesReceived.ToString().PadLeft(20));
			lStringBuilder.Append("bytes in|");
			lStringBuilder.Append(aConnectionView.BytesSent.ToString().PadLeft(20));
			lStringBuilder.Append("bytes out|");
			lStringBuilder.Append(aConnectionView.ConnectionDuration.ToString().PadLeft(10));
			lStringBuilder.Append("ms|");
			lStringBuilder.Append("\r\n");

			// Entries inside
			int lRequestIndex = 1;
            // A connection with no requests writes only its header line.
            foreach (RequestConnectionView lRequest in aConnectionView.Requests)
			{
				lStringBuilder.Append(	string.Format("       [Request #{0}]", lRequestIndex)				);
				lStringBuilder.Append(lRequest.WebUrl.PadLeft(30));
				lStringBuilder.Append("|");
				lStringBuilder.Append(lRequest.WebContentType.PadLeft(10));
				lStringBuilder.Append("|");
				lStringBuilder.Append(lRequest.BytesReceived.ToString().PadLeft(20));
				lStringBuilder.Append("bytes in|");
				lStringBuilder.Append(lRequest.BytesSent.ToString().PadLeft(20));
				lStringBuilder.Append("bytes out|");
				lStringBuilder.Append(lRequest.Duration.ToString().PadLeft(10));
				lStringBuilder.Append("ms|");
				lStringBuilder.Append(lRequest.WebMethodName.PadLeft(30));
				lStringBuilder.Append("|");
				lStringBuilder.Append("\r\n");
				
				lRequestIndex++;
			}
			// Each call opens the file, appends the whole entry and closes it again.
			File.AppendAllText(FileName, lStringBuilder.ToString());
		}
		public static string FileName
		{
			get
			{
				return Core.Options.OutputFileName;
			}
		}
		/// <summary>
		/// Backing field for Enabled.
		/// </summary>
		static bool fEnabled;
	}
}
