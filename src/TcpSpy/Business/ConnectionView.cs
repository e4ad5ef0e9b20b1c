/*
 * Models one captured TCP connection as a bindable view whose traffic lives in a list of
 * per-request views. The connection's ReceivedData and SentData join its requests' chunks, and
 * Analyse splits those bytes into an HTTP header and a body once the connection is closed.
 * Property setters raise PropertyChanged only when a value really changes, and Status can't leave
 * Closed once it is reached. For XML output the requests travel as one serialized string in
 * RequestString, while ShouldSerialize methods and XmlIgnore keep raw chunks, derived headers and
 * analysis state out of the base connection's output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Data;

using Daldevel.Utils;

using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Business
{
	public class ConnectionView : INotifyPropertyChanged
	{
		private bool fAnalysed;
		private long fBytesIn;
		private long fBytesOut;
		private string fComment;
		private long fConnectionDuration;
		private long fDuration;
		private DateTime? fEndTime;
		private bool fExcluded;
		private bool fFlagged;
		private KeepData fKeepData;
		private ProfileSession fProfileSession;
		/// <summary>
		/// Received and Sent start as empty arrays, so reading them before Analyse gives zero bytes
		/// rather than null.
		/// </summary>
		private byte[] fReceived = new byte[0];
		private HttpHeader fReceivedHttpHeader = new HttpHeader();
		/// <summary>
		/// Readonly: the RequestString setter clears and refills this same list rather than
		/// replacing it, so code that got the list from Requests sees the reloaded items.
		/// </summary>
		private readonly List<RequestConnectionView> fRequests = new List<RequestConnectionView>();
		private byte[] fSent = new byte[0];
		private HttpHeader fSentHttpHeader = new HttpHeader();
		private Guid fConnectionID;
		private string fSource;
		private DateTime fStartTime;
		private ConnectionStatus fStatus;

		/// <summary>
		/// The header's byte count, in the encoding it was read with, is the body's offset. For
		/// example, a 120-byte header in 500 raw bytes leaves a 380-byte body starting at byte 120.
		/// </summary>
		private void AnalyseReceivedData() {
			List<byte[]> vData = this.ReceivedData;

			fReceivedHttpHeader.Value = HttpHeader.ExtractHeader(vData);
			byte[] vRawData = BusinessHelper.GetData(vData, 0, -1);

			// When no header is found, the whole byte stream counts as body.
			if (string.IsNullOrEmpty(fReceivedHttpHeader.Value)) {
				fReceived = vRawData;
			}
			else {
				int vHeaderLength = Core.Options.CurrentEncoding.GetByteCount(fReceivedHttpHeader.Value);
				fReceived = BusinessHelper.SubByteArray(vRawData, vHeaderLength, vRawData.Length - vHeaderLength);
			}
		}

		/// <summary>
		/// Same split as AnalyseReceivedData, applied to the sent chunks.
		/// </summary>
		private void AnalyseSentData() {
			List<byte[]> vData = this.SentData;

			fSentHttpHeader.Value = HttpHeader.ExtractHeader(vData);
			byte[] vRawData = BusinessHelper.GetData(vData, 0, -1);

			if ((string.IsNullOrEmpty(fSentHttpHeader.Value))) {
				fSent = vRawData;
			}
			else {
				int vHeaderLength = Core.Options.CurrentEncoding.GetByteCount(fSentHttpHeader.Value);
				fSent = BusinessHelper.SubByteArray(vRawData, vHeaderLength, vRawData.Length - vHeaderLength);
			}
		}

		/// <summary>
		/// Raising is skipped when nothing has subscribed.
		/// </summary>
		private void NotifyPropertyChanged(string aPropertyName) {
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(aPropertyName));
		}

		public void Analyse() {
			// Before the connection closes, the headers are overwritten with a notice and Analysed
			// stays false, so a later call after Closed still does the real split.
			if (this.Status != ConnectionStatus.Closed) {
				fSentHttpHeader.Value = "Unable to get info until connection is closed. Uses refresh button";
				fReceivedHttpHeader.Value = "Unable to get info until connection is closed. Uses refresh button";
				return;
			}

			// The result is cached until Analysed is reset: a request's own when it gets new data,
			// a connection's when one of its requests is removed.
			if (this.Analysed) {
				return;
			}

			// Both passes rebuild headers and bodies from scratch out of the current chunks.
			this.AnalyseReceivedData();
			this.AnalyseSentData();

			this.fAnalysed = true;
		}

		/// <summary>
		/// XmlSerializer finds ShouldSerialize methods by naming convention; Excluded and Flagged
		/// are written only when true, so a false value is simply omitted.
		/// </summary>
		public bool ShouldSerializeExcluded() {
			return Excluded;
		}

		public bool ShouldSerializeFlagged() {
			return Flagged;
		}

		/// <summary>
		/// Raw chunk lists are never written for a connection; RequestConnectionView overrides
		/// these to write its own chunks.
		/// </summary>
		public virtual bool ShouldSerializeReceivedData() {
			return false;
		}

		public virtual bool ShouldSerializeSentData() {
			return false;
		}

		/// <summary>
		/// Exact type test: only a plain ConnectionView writes its requests through RequestString,
		/// so subclasses such as requests and markers leave it out even though they inherit the
		/// property.
		/// </summary>
		public bool ShouldSerializeRequestString() {
			return this.GetType() == typeof(ConnectionView);

		}

		/// <summary>
		/// WebMethodName is written only when the received header holds one.
		/// </summary>
		public bool ShouldSerializeWebMethodName() {
			return !string.IsNullOrEmpty(WebMethodName);
		}

		/// <summary>
		/// Builds a fresh list on each call, with every request's chunks in request order; requests
		/// with 2 and 3 chunks give 5 entries. Adding to the returned list changes no request.
		/// </summary>
		public virtual List<byte[]> ReceivedData {
			get {
				List<byte[]> vList = new List<byte[]>();
				foreach (RequestConnectionView vRequest in Requests) {
					foreach (byte[] vData in vRequest.ReceivedData) {
						vList.Add(vData);
					}
				}

				return vList;
			}
			set {
				if (value == null) 
					throw new NotImplementedException();
			}
		}

		public virtual List<byte[]> SentData {
			get {
				List<byte[]> vList = new List<byte[]>();
				foreach (RequestConnectionView vRequest in Requests) {
					foreach (byte[] vData in vRequest.SentData) {
						vList.Add(vData);
					}
				}

				return vList;
			}
			set {
				if (value == null)
					throw new NotImplementedException();
			}
		}
		
		/// <summary>
		/// Not persisted, so a connection loaded from XML starts unanalysed.
		/// </summary>
		[XmlIgnore()]
		public bool Analysed {
			get { return fAnalysed; }
			set { fAnalysed = value; }
		}
		
		public long BytesReceived {
			get { return fBytesIn; }
			set {
				if (fBytesIn != value) {
					fBytesIn = value;
					NotifyPropertyChanged("BytesReceived");
				}
			}
		}
		
		public long BytesSent {
			get { return fBytesOut; }
			set {
				if (fBytesOut != value) {
					fBytesOut = value;
					NotifyPropertyChanged("BytesSent");
				}
			}
		}
		
		[XmlIgnore()]
		public string Comment {
			get { return fComment; }
			set {
				if (fComment != value) {
					fComment = value;
					NotifyPropertyChanged("Comment");
				}
			}
		}

		/// <summary>
		/// Searches the sent header text and checks gzip before deflate, so a header naming both
		/// reports GZip.
		/// </summary>
		public HttpCompressionMode DataHttpCompression {
			get {
				if (this.SentHeaders.IndexOf("gzip", StringComparison.InvariantCultureIgnoreCase) > 0) {
					return HttpCompressionMode.GZip;
				}
				else if (this.SentHeaders.IndexOf("deflate", StringComparison.InvariantCultureIgnoreCase) > 0) {
					return HttpCompressionMode.Deflate;
				}
				else {
					return HttpCompressionMode.None;
				}

			}
		}
		
		public long ConnectionDuration {
			get { return fConnectionDuration; }
			set {

				if (fConnectionDuration != value) {
					fConnectionDuration  = value;
					NotifyPropertyChanged("ConnectionDuration");

					// Each request gets the connection's duration too, which keeps them in step
					// whenever it changes.
					foreach (RequestConnectionView vRequest in this.Requests) {
						vRequest.ConnectionDuration = value;
					}

				}
			}
		}
		
		public long Duration {
			get { return fDuration; }
			set {
				if (fDuration != value) {
					fDuration = value;
					NotifyPropertyChanged("Duration");
				}
			}
		}

		public DateTime? EndTime {
			get { return fEndTime; }
			set {
				if (fEndTime != value) {
					fEndTime = value;
					NotifyPropertyChanged("EndTime");
				}
			}
		}
		
		public bool Excluded {
			get { return fExcluded; }
			set {
				if (fExcluded != value) {
					fExcluded = value;
					NotifyPropertyChanged("Excluded");
				}
			}
		}
		
		public bool Flagged {
			get { return fFlagged; }
			set {
				if (fFlagged != value) {
					fFlagged = value;
					NotifyPropertyChanged("Flagged");
				}
			}
		}

		/// <summary>
		/// True only when KeepData is All; every other mode counts as having no data.
		/// </summary>
		public bool HasData {
			get { return KeepData == KeepData.All; }
		}

		public KeepData KeepData {
			get { return fKeepData; }
			set { 
				if (fKeepData != value) {
					fKeepData = value;
					NotifyPropertyChanged("KeepData");
				}
			}
		}

		[XmlIgnore()]
		public ProfileSession ProfileSession {
			get { return fProfileSession; }
			set { fProfileSession = value; }
		}
		
		[XmlIgnore()]
		public byte[] Received {
			get { return fReceived; }
			set { fReceived = value; }
		}

		[XmlIgnore()]
		public HttpHeader ReceivedHttpHeader {
			get { return fReceivedHttpHeader; }
		}
		
		[XmlIgnore()]
		public string ReceivedHeaders {
			get { return fReceivedHttpHeader.Value; }

		}

		[XmlIgnore()]
		public List<RequestConnectionView> Requests {
			get { return fRequests; }
		}
		
		/// <summary>
		/// The getter serializes the whole Requests list into one string. The setter always clears
		/// first, so null or empty text, or a null load result, leaves the connection with no
		/// requests.
		/// </summary>
		public string RequestString {
			get { return SerializationUtils.SaveObjectToString(this.Requests.ToArray()); }
			set { 
				fRequests.Clear();

				if (string.IsNullOrEmpty(value)) {
					return;
				}

				RequestConnectionView[] vRequests = (RequestConnectionView[])SerializationUtils.LoadObjectFromString(value, typeof(RequestConnectionView[]), false);
				if (vRequests != null) {
					this.fRequests.AddRange(vRequests);
				}
			}
		}
		
		[XmlIgnore()]
		public byte[] Sent {
			get { return fSent; }
			set { fSent = value; }
		}

		[XmlIgnore()]
		public HttpHeader SentHttpHeader {
			get { return fSentHttpHeader; }
		}

		[XmlIgnore()]
		public string SentHeaders {
			get { return fSentHttpHeader.Value; }
		}
		
		public Guid ConnectionID {
			get { return fConnectionID; }
			set {
				if (fConnectionID != value) {
					fConnectionID = value;
					NotifyPropertyChanged("ConnectionID");
				}
			}
		}

		public string Source {
			get { return fSource; }
			set {
				if (fSource != value) {
					fSource = value;
					NotifyPropertyChanged("Source");
				}
			}
		}

		/// <summary>
		/// Closed and any unlisted status show an empty text.
		/// </summary>
		public string StatusText {
			get {
				if (Status == ConnectionStatus.Openned) {
					return "Opening";
				}
				else if (Status == ConnectionStatus.Receiving) {
					return "Receiving...";
				}
				else if (Status == ConnectionStatus.Sending) {
					return "Sending...";
				}
				else if (Status == ConnectionStatus.Closed) {
					return "";
				}
				else {
					return "";
				}
			}
		}
		
		public ConnectionStatus Status {
			get { return fStatus; }
			set {
				// Closed is final: any attempt to move away from it is ignored, while setting
				// Closed again changes nothing and raises no event.
				if (this.Status == ConnectionStatus.Closed && value != ConnectionStatus.Closed) {
					return;
				}

				if (fStatus != value) {
					fStatus = value;
					// StatusText is derived from Status, so bound views are told to refresh it as
					// well.
					NotifyPropertyChanged("Status");
					NotifyPropertyChanged("StatusText");
				}
			}
		}

		public DateTime StartTime {
			get { return fStartTime; }
			set {
				if (fStartTime != value) {
					fStartTime = value;
					NotifyPropertyChanged("StartTime");
				}
			}
		}

		/// <summary>
		/// Stored in the sent header; negative values are ignored, so this setter never sets the
		/// length below zero.
		/// </summary>
		public int WebContentLength {
			get { return SentHttpHeader.ContentLength; }
			set {
				if (value < 0) return;

				if (this.SentHttpHeader.ContentLength != value) {
					fSentHttpHeader.ContentLength = value;
					this.NotifyPropertyChanged("WebContentLength");
				}
			}
		}

		/// <summary>
		/// Null or empty values are ignored, so this setter never clears a known content type.
		/// </summary>
		public string WebContentType {
			get { return SentHttpHeader.ContentType; }
			set {
				if (string.IsNullOrEmpty(value)) return;

				if (this.SentHttpHeader.ContentType != value) {
					fSentHttpHeader.ContentType = value;
					this.NotifyPropertyChanged("WebContentType");
				}
			}
		}

		/// <summary>
		/// Method name and URL are kept in the received header, while content length and type live
		/// in the sent header.
		/// </summary>
		public string WebMethodName {
			get { return ReceivedHttpHeader.WebMethodName; }
			set {
				if (ReceivedHttpHeader.WebMethodName != value) {
					ReceivedHttpHeader.WebMethodName = value;
					this.NotifyPropertyChanged("WebMethodName");
				}
			}
		}

		public string WebUrl {
			get { return ReceivedHttpHeader.Url;}
			set {
				if (ReceivedHttpHeader.Url != value) {
					ReceivedHttpHeader.Url = value;
					this.NotifyPropertyChanged("WebUrl");
				}
			}
		}

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion


	}
}
