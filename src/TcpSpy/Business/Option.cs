/*
 * Holds the application's user settings as one object whose read/write properties are shaped for
 * XmlSerializer. Values it cannot write directly, the Encoding and the Color settings, are marked
 * XmlIgnore and carried by string properties that convert in both directions. Defaults come from
 * field initializers and the constructor, so a deserialized object keeps them for any element
 * absent from the saved data. A few setters and getters do more than store: CurrentEncodingString
 * also picks the Encoding object, CurrentLogType switches the file log, and
 * InspectorConnectionView depends on the edition.
 */
using System.Text;
using System.Xml.Serialization;
using System.Drawing;
using Daldevel.TcpSpy;
using System.Windows.Forms;
using Daldevel.TcpSpy.Business.Options;
using System.IO;

namespace Daldevel.TcpSpy.Business
{
    public class Option
    {
        #region Fields
        /// <summary>
        /// Null until CurrentEncodingString is assigned; the string's field initializer does not go
        /// through the setter, so CurrentEncoding falls back to UTF-8 until then.
        /// </summary>
        private Encoding fCurrentEncoding;
        /// <summary>
        /// This field and the others in this group without an initializer start at their type
        /// defaults (0, false, null or the enum's zero value) until a setter runs; fOutputFileName
        /// is filled by the constructor.
        /// </summary>
        private LogType fCurrentLogType;       
        private int fDurationTrigger;
        private bool fEnableTriggers;
        private bool fForceGCOnClear;
        private PictureBoxSizeMode fImageSizeMode;
        private string fOutputFileName;
        private ProfileType fProfileType;
        private int fReceivedDataTrigger;
        private RefreshMode fRefreshMode;
        private bool fScrollToEnd;
        private int fSentDataTrigger;
        private string fUrl;
        
    
        /// <summary>
        /// Every grid layout object is created up front, so these getters return null only if a
        /// setter or the loaded data assigns null.
        /// </summary>
        private DataGridColumnInfos fCompareCallsDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fCompareDurationDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fCompareBytesInDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fCompareBytesOutDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fCompareAllDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fCompareSummaryDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fConnectionViewDataGridInfos = new DataGridColumnInfos();
        /// <summary>
        /// Kept even in a non-pro edition, but InspectorConnectionView hands it back only when
        /// Manager.Core.IsProEdition is true.
        /// </summary>
        private InspectorConnection fInspectorConnectionView = InspectorConnection.DetailledRequest;
        private bool fCheckForUpdateAtStartup = true;
        /// <summary>
        /// The CurrentEncodingString setter recognizes only the exact, case-sensitive names ASCII,
        /// BigEndianUnicode, Unicode, UTF8, UTF7 and UTF32.
        /// </summary>
        private string fCurrentEncodingString = "UTF8";
        private KeepData fCurrentKeepData = KeepData.All;
        private string fDestinationIP = "127.0.0.1";
        private int fDestinationPort = 80;
        private bool fDisableWebCache = true;
        /// <summary>
        /// Named color, so DurationTriggerColorString writes it as the name "Blue".
        /// </summary>
        private Color fDurationTriggerColor = Color.Blue;
        private bool fExplorerBarIsVisible = true; 
        private int fExplorerWidth = 120;
        /// <summary>
        /// FrmMainInfo and MRU also start as fresh objects, so their getters are non-null unless
        /// null is assigned.
        /// </summary>
        private FormInfo fFrmMainInfo = new FormInfo();
        private bool fFlattenWebMethodName = true;
        private int fHexSize = 4096;
        /// <summary>
        /// Built from components, so it is not a named color and ImageBackColorColorString writes
        /// it as the signed ARGB integer -2695177 (0xFFD6DFF7).
        /// </summary>
        private Color fImageBackColor = Color.FromArgb(214, 223, 247);
        private int fMaxConnection = 1;
        private MruInfo fMRU = new MruInfo();
        private Color fReceivedDataTriggerColor = Color.Red;
        private int fRefreshInterval = 1000;
        private int fRefreshMaxCount = 100;
        private string fRegistrationSerial = "";
        private string fRegistrationName = "";
        private DataGridColumnInfos fRequestDetailsDataGridInfos = new DataGridColumnInfos();
        private Color fSentDataTriggerColor = Color.Green;
        private bool fShowMemUsage = true;
        private string fSourceIP = "127.0.0.1";
        private int fSourcePort = 8080;
        private bool fStartImmediatly = true;
        private DataGridColumnInfos fWebContentDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fWebContentDetailsDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fWebMethodDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fWebMethodDetailsDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fWebUrlDataGridInfos = new DataGridColumnInfos();
        private DataGridColumnInfos fWebUrlDetailsDataGridInfos = new DataGridColumnInfos();
        private int fXmlIndentation = 4;
        private bool fWordWrap = true;
        #endregion

        #region Constructor
        /// <summary>
        /// Sets the default OutputFileName to data.log in the executable's folder; when
        /// XmlSerializer builds the object it runs this constructor first, and a saved
        /// OutputFileName then replaces the default.
        /// </summary>
        public Option()
        {
            fOutputFileName = Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "data.log");
        }
        #endregion

        #region Properties
        public bool CheckForUpdateAtStartup
        {
            get { return fCheckForUpdateAtStartup; }
            set
            { fCheckForUpdateAtStartup = value; }
        }
        public DataGridColumnInfos CompareAllDataGridInfos
        {
            get { return fCompareAllDataGridInfos; }
            set { fCompareAllDataGridInfos = value; }
        }
        public DataGridColumnInfos CompareCallsDataGridInfos
        {
            get { return fCompareCallsDataGridInfos; }
            set { fCompareCallsDataGridInfos = value; }
        }

        public DataGridColumnInfos CompareDurationDataGridInfos
        {
            get { return fCompareDurationDataGridInfos; }
            set { fCompareDurationDataGridInfos = value; }
        }
        public DataGridColumnInfos CompareBytesInDataGridInfos
        {
            get { return fCompareBytesInDataGridInfos; }
            set { fCompareBytesInDataGridInfos = value; }
        }
        public DataGridColumnInfos CompareBytesOutDataGridInfos
        {
            get { return fCompareBytesOutDataGridInfos; }
            set { fCompareBytesOutDataGridInfos = value; }
        }
        public DataGridColumnInfos CompareSummaryDataGridInfos
        {
            get { return fCompareSummaryDataGridInfos; }
            set { fCompareSummaryDataGridInfos = value; }
        }
        public DataGridColumnInfos ConnectionViewDataGridInfos
        {
            get { return fConnectionViewDataGridInfos; }
            set { fConnectionViewDataGridInfos = value; }
        }
        public InspectorConnection InspectorConnectionView
        {
            get
            {
                // Outside the pro edition the stored choice is hidden; because XmlSerializer saves
                // through this getter, a non-pro save writes AllConnection in place of the stored
                // value.
                if (!Manager.Core.IsProEdition)
                {
                    return InspectorConnection.AllConnection;
                }
                else
                {
                    return fInspectorConnectionView;
                }
            }
            set
            { fInspectorConnectionView = value; }
        }

        /// <summary>
        /// Read-only and excluded from serialization; the encoding persists only as
        /// CurrentEncodingString, and loading that string rebuilds this object.
        /// </summary>
        [XmlIgnore]
        public Encoding CurrentEncoding
        {
            get
            {
                if (fCurrentEncoding == null)
                {
                    return Encoding.UTF8;
                }
                else
                {
                    return fCurrentEncoding;
                }
            }
        }
        public string CurrentEncodingString
        {
            get { return fCurrentEncodingString; }
            set 
            {
                // The text is stored as given even when it names no known encoding, so the saved
                // string round-trips unchanged.
                fCurrentEncodingString = value;

                if (fCurrentEncodingString == "ASCII")
                {
                    fCurrentEncoding = Encoding.ASCII;
                }
                else if (fCurrentEncodingString == "BigEndianUnicode")
                {
                    fCurrentEncoding = Encoding.BigEndianUnicode;
                }
                else if (fCurrentEncodingString == "Unicode")
                {
                    fCurrentEncoding = Encoding.Unicode;
                }
                else if (fCurrentEncodingString == "UTF8")
                {
                    fCurrentEncoding = Encoding.UTF8;
                }
                else if (fCurrentEncodingString == "UTF7")
                {
                    fCurrentEncoding = Encoding.UTF7;
                }
                else if (fCurrentEncodingString == "UTF32")
                {
                    fCurrentEncoding = Encoding.UTF32;
                }
                else
                {
                    // Any other text, including differently cased names such as "utf8" or "ascii",
                    // maps to Encoding.Default.
                    fCurrentEncoding = Encoding.Default;
                }
            }
        }
        public KeepData CurrentKeepData
        {
            get { return fCurrentKeepData; }
            set { fCurrentKeepData = value; }
        }
        public LogType CurrentLogType
        {
            get { return fCurrentLogType; }
            // Also runs when the options load, so the file log follows the saved log type.
            set { fCurrentLogType = value; Manager.ConnectionLogManager.Enabled = value == LogType.File || value == LogType.Both; }
        }
        public string DestinationIP
        {
            get { return fDestinationIP; }
            set { fDestinationIP =  value; }
        }
        public int DestinationPort
        {
            get { return fDestinationPort; }
            set { fDestinationPort = value; }
        }
        public bool DisableWebCache
        {
            get { return fDisableWebCache; }
            set { fDisableWebCache = value; }
        }
        public int DurationTrigger
        {
            get { return fDurationTrigger; }
            set { fDurationTrigger = value; }
        }

        /// <summary>
        /// Excluded from XML; DurationTriggerColorString carries this value in both directions.
        /// </summary>
        [XmlIgnore]
        public Color DurationTriggerColor
        {
            get { return fDurationTriggerColor; }
            set { fDurationTriggerColor = value; }
        }
        public string DurationTriggerColorString
        {
            // Named colors round-trip by name; others are written as the signed decimal of ToArgb
            // so alpha is kept.
            get 
            {
                if (fDurationTriggerColor.IsNamedColor)
                {
                    return fDurationTriggerColor.Name;
                }
                else
                {
                    return fDurationTriggerColor.ToArgb().ToString();
                }
            }
            set 
            {
                // A string that parses as an integer is read as a full ARGB value, alpha included;
                // any other text goes to Color.FromName as a color name.
                int lArgb;
                
                if (int.TryParse(value, out lArgb))
                {
                    fDurationTriggerColor = Color.FromArgb(lArgb);
                }
                else
                {
                    fDurationTriggerColor = Color.FromName(value);
                }
            }
        }
        public bool EnableTriggers
        {
            get { return fEnableTriggers; }
            set { fEnableTriggers = value;}
        }
        public bool ExplorerBarIsVisible
        {
            get { return fExplorerBarIsVisible; }
            set
            { fExplorerBarIsVisible = value; }
        }        
        public int ExplorerWidth
        {
            get { return fExplorerWidth; }
            set { fExplorerWidth = value; }
        }
        public bool FlattenWebMethodName
        {
            get { return fFlattenWebMethodName; }
            set { fFlattenWebMethodName = value;}
        }
        public bool ForceGCOnClear
        {
            get { return fForceGCOnClear; }
            set 
            { fForceGCOnClear = value; }
        }
        public FormInfo FrmMainInfo
        {
            get { return fFrmMainInfo; }
            set { fFrmMainInfo = value; }
        }
        public int HexSize
        {
            get { return fHexSize; }
            set { fHexSize = value; }
        }

        /// <summary>
        /// Excluded from XML; ImageBackColorColorString carries this value.
        /// </summary>
        [XmlIgnore]
        public Color ImageBackColor
        {
            get { return fImageBackColor; }
            set { fImageBackColor = value; }
        }
        /// <summary>
        /// Same name-or-ARGB conversion as DurationTriggerColorString; the default back color goes
        /// out as "-2695177" and comes back through the integer branch as the same ARGB value.
        /// </summary>
        public string ImageBackColorColorString
        {
            get 
            {
                if (fImageBackColor.IsNamedColor)
                {
                    return fImageBackColor.Name;
                }
                else
                {
                    return fImageBackColor.ToArgb().ToString();
                }
            }
            set 
            {
                int lArgb;

                if (int.TryParse(value, out lArgb))
                {
                    fImageBackColor = Color.FromArgb(lArgb);
                }
                else
                {
                    fImageBackColor = Color.FromName(value);
                }
            }
        }
        public PictureBoxSizeMode ImageSizeMode
        {
            get { return fImageSizeMode; }
            set { fImageSizeMode = value; }
        }
        public int MaxConnection
        {
            get { return fMaxConnection; }
            set { fMaxConnection = value; }
        }
        public MruInfo MRU
        {
            get { return fMRU; }
            set { fMRU = value; }
        }
        /// <summary>
        /// Starts as the data.log path built in the constructor.
        /// </summary>
        public string OutputFileName
        {
            get { return fOutputFileName; }
            set { fOutputFileName = value; }
        }
        public ProfileType ProfileType 
        {
            get { return fProfileType; }
            set { fProfileType = value; }
        }
        public int ReceivedDataTrigger
        {
            get { return fReceivedDataTrigger; }
            set
            { fReceivedDataTrigger = value; }
        }

        /// <summary>
        /// Excluded from XML; ReceivedDataTriggerColorString carries this value.
        /// </summary>
        [XmlIgnore]
        public Color ReceivedDataTriggerColor
        {
            get { return fReceivedDataTriggerColor; }
            set { fReceivedDataTriggerColor = value; }
        }

        /// <summary>
        /// Same name-or-ARGB conversion as the other color strings; the default is written as "Red"
        /// and read back through Color.FromName.
        /// </summary>
        public string ReceivedDataTriggerColorString
        {
            get
            {
                if (fReceivedDataTriggerColor.IsNamedColor)
                {
                    return fReceivedDataTriggerColor.Name;
                }
                else
                {
                    return fReceivedDataTriggerColor.ToArgb().ToString();
                }
            }
            set
            {
                int lArgb;

                if (int.TryParse(value, out lArgb))
                {
                    fReceivedDataTriggerColor = Color.FromArgb(lArgb);
                }
                else
                {
                    fReceivedDataTriggerColor = Color.FromName(value);
                }
            }
        }

        public int RefreshInterval
        {
            get { return fRefreshInterval; }
            set 
            { fRefreshInterval = value; }
        }
        public int RefreshMaxCount
        {
            get { return fRefreshMaxCount; }
            set { fRefreshMaxCount = value; }
        }
        public RefreshMode RefreshMode
        {
            get { return fRefreshMode;}
            set { fRefreshMode = value; }
        }
        public string RegistrationSerial
        {
            get { return fRegistrationSerial; }
            set { fRegistrationSerial = value; }
        }
        public string RegistrationName
        {
            get { return fRegistrationName; }
            set { fRegistrationName = value; }
        }
        public DataGridColumnInfos RequestDetailsDataGridInfos
        {
            get { return fRequestDetailsDataGridInfos; }
            set { fRequestDetailsDataGridInfos = value; }
        }
        public bool ScrollToEnd
        {
            get { return fScrollToEnd; }
            set { fScrollToEnd = value; }
        }
        public int SentDataTrigger
        {
            get { return fSentDataTrigger; }
            set { fSentDataTrigger = value; }
        }

        /// <summary>
        /// Excluded from XML; SentDataTriggerColorString carries this value.
        /// </summary>
        [XmlIgnore]
        public Color SentDataTriggerColor
        {
            get { return fSentDataTriggerColor; }
            set { fSentDataTriggerColor = value;}
        }

        /// <summary>
        /// Same name-or-ARGB conversion as the other color strings; the default is written as
        /// "Green".
        /// </summary>
        public string SentDataTriggerColorString
        {
            get 
            {
                if (fSentDataTriggerColor.IsNamedColor)
                {
                    return fSentDataTriggerColor.Name;
                }
                else
                {
                    return fSentDataTriggerColor.ToArgb().ToString();
                }
            }
            set 
            {
                int lArgb;
                
                if(int.TryParse(value, out lArgb))
                {
                    fSentDataTriggerColor = Color.FromArgb(lArgb);
                }
                else
                {
                    fSentDataTriggerColor = Color.FromName(value);
                }
            }
        }
        public bool ShowMemUsage
        {
            get { return fShowMemUsage; }
            set { fShowMemUsage = value; }
        }
        public string SourceIP
        {
            get { return fSourceIP; }
            set { fSourceIP = value; }
        }
        public int SourcePort
        {
            get { return fSourcePort; }
            set { fSourcePort = value; }
        }
        public bool StartImmediatly
        {
            get { return fStartImmediatly; }
            set { fStartImmediatly = value; }
        }
        public DataGridColumnInfos WebContentDataGridInfos
        {
            get { return fWebContentDataGridInfos; }
            set { fWebContentDataGridInfos = value; }
        }
        public DataGridColumnInfos WebContentDetailsDataGridInfos
        {
            get { return fWebContentDetailsDataGridInfos; }
            set { fWebContentDetailsDataGridInfos = value; }
        }
        public DataGridColumnInfos WebMethodDataGridInfos
        {
            get { return fWebMethodDataGridInfos; }
            set { fWebMethodDataGridInfos = value; }
        }
        public DataGridColumnInfos WebMethodDetailsDataGridInfos
        {
            get { return fWebMethodDetailsDataGridInfos; }
            set { fWebMethodDetailsDataGridInfos = value; }
        }
        public DataGridColumnInfos WebUrlDataGridInfos
        {
            get { return fWebUrlDataGridInfos; }
            set { fWebUrlDataGridInfos = value; }
        }
        public DataGridColumnInfos WebUrlDetailsDataGridInfos
        {
            get { return fWebUrlDetailsDataGridInfos; }
            set { fWebUrlDetailsDataGridInfos = value; }
        }
        public string Url
        {
            get { return fUrl; }
            set { fUrl = value; }
        }
        public bool WordWrap
        {
            get { return fWordWrap; }
            set { fWordWrap = value; }
        }
        public int XmlIndentation
        {
            get { return fXmlIndentation; }
            set { fXmlIndentation = value; }
        }
        
        #endregion
    }
}
