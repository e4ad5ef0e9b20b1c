/*
 * Holds shared constants for the application: the default font and window title, the log and
 * options file names, the display strings for the encoding, data-retention, log-target and refresh
 * choices, license values, file dialog filters, and the names and key prefixes used for updates.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;

namespace Daldevel.TcpSpy
{
	internal static class Consts
	{
		/// <summary>
		/// One Font instance is created once and shared by every user of this field.
		/// </summary>
		public static readonly Font DEFAULT_FONT = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

		public const string DEFAULT_FORM_TITLE = "TCP Spy .Net";
		public const string DEFAULT_LOG_FILE_NAME = "data.log";

		/// <summary>
		/// These values match the names of the System.Text.Encoding static properties.
		/// </summary>
		public const string ENCODING_ASCII = "ASCII";
		public const string ENCODING_BIG_ENDIAN_UNICODE = "BigEndianUnicode";
		public const string ENCODING_DEFAULT = "Default";
		public const string ENCODING_UNICODE = "Unicode";
		public const string ENCODING_UTF7 = "UTF7";
		public const string ENCODING_UTF8 = "UTF8";
		public const string ENCODING_UTF32 = "UTF32";

		public const string KEEP_DATA_ALL = "All";
		public const string KEEP_DATA_HEADER = "Header only";
		public const string KEEP_DATA_NONE = "None";

		public const string LICENSE_PRODUCT_VERSION = "2.0";
		public const string LICENSE_PRODUCT_NAME = "TCP Spy .Net";
		public const string LICENSE_TRIAL = "Trial";
		public const int LICENSE_TRIAL_DAYS = 30;

		public const string LOG_TYPE_BOTH = "Both";
		public const string LOG_TYPE_FILE = "File";
		public const string LOG_TYPE_UI = "UI";

		public const string OPTION_FILENAME = "Options.config";

		public const string REFRESH_AUTO = "Auto";
		public const string REFRESH_MANUAL = "Manual";
		public const string REFRESH_TIMER = "Timer";
		public const string REFRESH_COUNT = "Max count";

		/// <summary>
		/// Each filter alternates a description and a pattern, separated by '|', as Windows Forms
		/// file dialogs expect.
		/// </summary>
		public const string DATA_FILTER = "data (*.dat)|*.dat|All files (*.*)|*.*";
		public const string IMAGE_FILTER = "jpeg (*.jpg)|*.jpg|gif (*.gif)|*.gif|png (*.png)|*.png|All files (*.*)|*.*";
		public const string SESSION_FILTER = "Session (*.xml)|*.xml|All files (*.*)|*.*";

		public const string UPDATE_DIRECTORY = "Update";
		public const string UPDATE_LOCAL_FILE_NAME = "tcpspyupdate.zip";
		/// <summary>
		/// Both keys include the trailing '=' of a key=value pair.
		/// </summary>
		public const string UPDATE_TCP_SPY_VERSION = "TcpSpy.Version=";
		public const string UPDATE_TCP_SPY_URL = "TcpSpy.Url=";
	}
}
