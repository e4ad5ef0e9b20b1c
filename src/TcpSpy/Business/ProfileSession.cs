using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Daldevel.TcpSpy.Helpers;
using Daldevel.TcpSpy.Manager;

namespace Daldevel.TcpSpy.Business
{
	/// <summary>
	/// The capture model of one session. The relay raises its events on socket threads; FrmMain
	/// marshals them to the UI thread (Invoke) before they reach this class, so it takes no lock.
	/// Only ConnectionViews and Name are saved; every other list is rebuilt from ConnectionViews.
	/// </summary>
	public class ProfileSession
	{
		private SortableBindingList<ConnectionView> fActiveConnections = new SortableBindingList<ConnectionView>();
		private SortableBindingList<ConnectionView> fConnections = new SortableBindingList<ConnectionView>();
		private string fFileName;
		private bool fModified;
		private string fName;
		private SortableBindingList<RequestConnectionView> fRequests = new SortableBindingList<RequestConnectionView>();
		private SortableBindingList<StatInfo> fWebContentInfoList = new SortableBindingList<StatInfo>();
		private SortableBindingList<StatInfo> fWebMethodRequestInfoList = new SortableBindingList<StatInfo>();
		private SortableBindingList<StatInfo> fWebUrlInfoList = new SortableBindingList<StatInfo>();

		public ProfileSession()
			: this("")
		{
		}

		public ProfileSession(string aName)
		{
			this.fName = aName;
		}

		private static void AddCall(SortableBindingList<StatInfo> aList, string aStatName, RequestConnectionView aRequest)
		{
			if (string.IsNullOrEmpty(aStatName))
			{
				return;
			}

			foreach (StatInfo lStatInfo in aList)
			{
				if (lStatInfo.StatName == aStatName)
				{
					if (!lStatInfo.Calls.Contains(aRequest))
					{
						lStatInfo.AddCall(aRequest);
						// The grids bound to the list show the new figures.
						aList.ResetItem(aList.IndexOf(lStatInfo));
					}
					return;
				}
			}

			StatInfo lNewStatInfo = new StatInfo(aStatName);
			lNewStatInfo.AddCall(aRequest);
			aList.Add(lNewStatInfo);
		}

		/// <summary>
		/// Only closed, included requests that are not markers are counted.
		/// </summary>
		private void AddToStats(RequestConnectionView aRequest)
		{
			if (aRequest is MarkerRequestConnectionView || aRequest.Excluded || aRequest.Status != ConnectionStatus.Closed)
			{
				return;
			}

			AddCall(this.fWebMethodRequestInfoList, aRequest.WebMethodName, aRequest);
			AddCall(this.fWebContentInfoList, aRequest.WebContentType, aRequest);
			AddCall(this.fWebUrlInfoList, aRequest.WebUrl, aRequest);
		}

		private void CloseRequest(RequestConnectionView aRequest)
		{
			aRequest.Close();
			aRequest.Analyse();
			this.AddToStats(aRequest);
		}

		/// <summary>
		/// The part of aData kept under aKeepData, or an empty array: None keeps no byte, Header
		/// keeps bytes up to the end of the HTTP header, which, as HttpHeader.ExtractHeader reads
		/// it, lies within the first 1024 bytes. An empty chunk is still added, because adding
		/// data is what moves the request's last transmission time (its Duration).
		/// </summary>
		private static byte[] DataToKeep(KeepData aKeepData, List<byte[]> aKept, byte[] aData)
		{
			if (aKeepData == KeepData.All)
			{
				return aData;
			}

			int lKeptLength = 0;
			foreach (byte[] lChunk in aKept)
			{
				lKeptLength += lChunk.Length;
			}

			if (aKeepData == KeepData.None || lKeptLength >= 1024)
			{
				return new byte[0];
			}

			List<byte[]> lData = new List<byte[]>(aKept);
			lData.Add(aData);
			int lHeaderLength = Core.Options.CurrentEncoding.GetByteCount(HttpHeader.ExtractHeader(lData));

			return BusinessHelper.SubByteArray(aData, 0, Math.Max(0, (lHeaderLength > 0 ? lHeaderLength : 1024) - lKeptLength));
		}

		/// <summary>
		/// The open request of the connection. A new one is started when there is none, or, for
		/// client data, when the open one already has its response (a keep-alive connection): the
		/// previous request is complete then and is closed.
		/// </summary>
		private RequestConnectionView GetOpenRequest(ConnectionView aConnectionView, bool aClientData)
		{
			RequestConnectionView lRequest = null;
			if (aConnectionView.Requests.Count > 0 && aConnectionView.Requests[aConnectionView.Requests.Count - 1].Status != ConnectionStatus.Closed)
			{
				lRequest = aConnectionView.Requests[aConnectionView.Requests.Count - 1];
			}

			if (lRequest != null && !(aClientData && lRequest.Status == ConnectionStatus.Sending))
			{
				return lRequest;
			}

			if (lRequest != null)
			{
				this.CloseRequest(lRequest);
			}

			lRequest = new RequestConnectionView();
			lRequest.RequestID = Guid.NewGuid();
			lRequest.ConnectionID = aConnectionView.ConnectionID;
			lRequest.Source = aConnectionView.Source;
			lRequest.StartTime = DateTime.Now;
			lRequest.KeepData = aConnectionView.KeepData;
			lRequest.ProfileSession = this;
			lRequest.Open();

			aConnectionView.Requests.Add(lRequest);
			this.fRequests.Add(lRequest);

			return lRequest;
		}

		/// <summary>
		/// A request, or the requests of a connection.
		/// </summary>
		private static List<RequestConnectionView> GetRequests(ConnectionView aConnectionView)
		{
			if (aConnectionView is RequestConnectionView)
			{
				return new List<RequestConnectionView>(new RequestConnectionView[] { (RequestConnectionView)aConnectionView });
			}
			return new List<RequestConnectionView>(aConnectionView.Requests);
		}

		private static void RemoveCall(SortableBindingList<StatInfo> aList, RequestConnectionView aRequest)
		{
			for (int i = aList.Count - 1; i >= 0; i--)
			{
				aList[i].RemoveCall(aRequest);
				if (aList[i].Calls.Count == 0)
				{
					aList.RemoveAt(i);
				}
				else
				{
					aList.ResetItem(i);
				}
			}
		}

		private void RemoveFromStats(RequestConnectionView aRequest)
		{
			RemoveCall(this.fWebMethodRequestInfoList, aRequest);
			RemoveCall(this.fWebContentInfoList, aRequest);
			RemoveCall(this.fWebUrlInfoList, aRequest);
		}

		public void Clear()
		{
			this.fActiveConnections.Clear();
			this.fConnections.Clear();
			this.fRequests.Clear();
			this.fWebContentInfoList.Clear();
			this.fWebMethodRequestInfoList.Clear();
			this.fWebUrlInfoList.Clear();
		}

		public void CloseAllConnections()
		{
			foreach (ConnectionView lConnectionView in new List<ConnectionView>(this.fActiveConnections))
			{
				this.ConnectionClosed(lConnectionView);
			}
		}

		/// <summary>
		/// Returns null for a connection the session does not know (unrecorded while paused,
		/// removed or cleared), and the view unchanged when it is already closed.
		/// </summary>
		public ConnectionView ConnectionClosed(ConnectionStatusEventArgs e)
		{
			ConnectionView lConnectionView = this.FindConnectionView(e.ConnectionID);
			if (lConnectionView == null || lConnectionView.Status == ConnectionStatus.Closed)
			{
				return lConnectionView;
			}

			lConnectionView.EndTime = e.EndTime;
			lConnectionView.ConnectionDuration = e.Duration;
			this.ConnectionClosed(lConnectionView);

			return lConnectionView;
		}

		/// <summary>
		/// Also the "Close connection" menu: later data of the connection is ignored.
		/// </summary>
		public void ConnectionClosed(ConnectionView aConnectionView)
		{
			if (aConnectionView == null)
			{
				return;
			}

			long lDuration = 0;
			foreach (RequestConnectionView lRequest in aConnectionView.Requests)
			{
				if (lRequest.Status != ConnectionStatus.Closed)
				{
					this.CloseRequest(lRequest);
				}
				lDuration += lRequest.Duration;
			}

			aConnectionView.Status = ConnectionStatus.Closed;
			aConnectionView.Duration = lDuration;
			this.fActiveConnections.Remove(aConnectionView);
			aConnectionView.Analyse();
		}

		/// <summary>
		/// While Core.Paused nothing new is recorded: returns null and the connection stays
		/// unknown, so its data and its close are ignored.
		/// </summary>
		public ConnectionView ConnectionOpenned(ConnectionStatusEventArgs e)
		{
			if (Core.Paused)
			{
				return null;
			}

			ConnectionView lConnectionView = new ConnectionView();
			lConnectionView.ConnectionID = e.ConnectionID;
			lConnectionView.Source = e.Source;
			lConnectionView.StartTime = e.StartTime;
			lConnectionView.Status = ConnectionStatus.Openned;
			lConnectionView.KeepData = Core.Options.CurrentKeepData;
			lConnectionView.ProfileSession = this;

			this.fConnections.Add(lConnectionView);
			this.fActiveConnections.Add(lConnectionView);

			return lConnectionView;
		}

		/// <summary>
		/// Client bytes (ReceivedDataEventArgs) start a new request when the connection has none
		/// open or the open one already has response bytes (a keep-alive connection); server bytes
		/// (SentDataEventArgs) go to the open request. An interim "100 Continue" is not counted as
		/// the response. Each request counts its own share of the event's counters.
		/// </summary>
		public void ConnectionStatusChanged(ConnectionStatusEventArgs e)
		{
			ConnectionView lConnectionView = null;
			foreach (ConnectionView lActiveConnection in this.fActiveConnections)
			{
				if (lActiveConnection.ConnectionID == e.ConnectionID)
				{
					lConnectionView = lActiveConnection;
					break;
				}
			}

			if (lConnectionView == null)
			{
				return;
			}

			RequestConnectionView lRequest;
			if (e is ReceivedDataEventArgs)
			{
				lConnectionView.Status = ConnectionStatus.Receiving;
				lRequest = this.GetOpenRequest(lConnectionView, true);

				lRequest.Status = ConnectionStatus.Receiving;
				lRequest.BytesReceived += e.ByteReceived - lConnectionView.BytesReceived;
				lConnectionView.BytesReceived = e.ByteReceived;
				lRequest.AddReceivedData(DataToKeep(lConnectionView.KeepData, lRequest.ReceivedData, ((ReceivedDataEventArgs)e).Data));
			}
			else if (e is SentDataEventArgs)
			{
				byte[] lData = ((SentDataEventArgs)e).Data;

				lConnectionView.Status = ConnectionStatus.Sending;
				lRequest = this.GetOpenRequest(lConnectionView, false);
				if (!BusinessHelper.IsHttp100Continue(lData))
				{
					lRequest.Status = ConnectionStatus.Sending;
				}

				lRequest.BytesSent += e.ByteSent - lConnectionView.BytesSent;
				lConnectionView.BytesSent = e.ByteSent;
				lRequest.AddSentData(DataToKeep(lConnectionView.KeepData, lRequest.SentData, lData));
			}
		}

		public void ExcludeConnectionView(ConnectionView aConnectionView)
		{
			if (aConnectionView == null)
			{
				return;
			}

			aConnectionView.Excluded = true;
			foreach (RequestConnectionView lRequest in GetRequests(aConnectionView))
			{
				lRequest.Excluded = true;
				this.RemoveFromStats(lRequest);
			}
		}

		public ConnectionView FindConnectionView(Guid aConnectionID)
		{
			// Backwards: the connections of recent events are near the end.
			for (int i = this.fConnections.Count - 1; i >= 0; i--)
			{
				if (this.fConnections[i].ConnectionID == aConnectionID)
				{
					return this.fConnections[i];
				}
			}
			return null;
		}

		public void IncludeConnectionView(ConnectionView aConnectionView)
		{
			if (aConnectionView == null)
			{
				return;
			}

			aConnectionView.Excluded = false;
			foreach (RequestConnectionView lRequest in GetRequests(aConnectionView))
			{
				lRequest.Excluded = false;
				this.AddToStats(lRequest);
			}
		}

		/// <summary>
		/// Removes the view from every list; a connection takes its requests along, and a request
		/// also leaves its connection, so it does not come back when the session is saved and
		/// loaded.
		/// </summary>
		public void RemoveConnectionView(ConnectionView aConnectionView)
		{
			if (aConnectionView == null)
			{
				return;
			}

			foreach (RequestConnectionView lRequest in GetRequests(aConnectionView))
			{
				this.fRequests.Remove(lRequest);
				this.RemoveFromStats(lRequest);
			}

			if (aConnectionView is RequestConnectionView)
			{
				ConnectionView lConnectionView = this.FindConnectionView(aConnectionView.ConnectionID);
				if (lConnectionView != null && lConnectionView.Requests.Remove((RequestConnectionView)aConnectionView))
				{
					lConnectionView.Analysed = false;
				}
			}
			else
			{
				this.fConnections.Remove(aConnectionView);
				this.fActiveConnections.Remove(aConnectionView);
			}
		}

		public override string ToString()
		{
			return this.fName;
		}

		[XmlIgnore]
		public SortableBindingList<ConnectionView> ActiveConnections
		{
			get { return this.fActiveConnections; }
		}

		[XmlIgnore]
		public SortableBindingList<ConnectionView> Connections
		{
			get { return this.fConnections; }
		}

		/// <summary>
		/// The one list written to a session file (markers included); each connection writes its
		/// requests through RequestString. Setting it rebuilds every other list.
		/// </summary>
		[XmlArrayItem(typeof(ConnectionView)), XmlArrayItem(typeof(MarkerConnectionView))]
		public ConnectionView[] ConnectionViews
		{
			get { return new List<ConnectionView>(this.fConnections).ToArray(); }
			set
			{
				this.Clear();
				if (value == null)
				{
					return;
				}

				foreach (ConnectionView lConnectionView in value)
				{
					lConnectionView.ProfileSession = this;
					this.fConnections.Add(lConnectionView);
					if (lConnectionView.Status != ConnectionStatus.Closed && !(lConnectionView is MarkerConnectionView))
					{
						this.fActiveConnections.Add(lConnectionView);
					}

					foreach (RequestConnectionView lRequest in lConnectionView.Requests)
					{
						lRequest.ProfileSession = this;
						this.fRequests.Add(lRequest);
						this.AddToStats(lRequest);
					}
				}
			}
		}

		[XmlIgnore]
		public string FileName
		{
			get { return this.fFileName; }
			set { this.fFileName = value; }
		}

		[XmlIgnore]
		public bool Modified
		{
			get { return this.fModified; }
			set { this.fModified = value; }
		}

		public string Name
		{
			get { return this.fName; }
			set { this.fName = value; }
		}

		[XmlIgnore]
		public SortableBindingList<RequestConnectionView> Requests
		{
			get { return this.fRequests; }
		}

		public long SessionDuration
		{
			get
			{
				long lDuration = 0;
				foreach (ConnectionView lConnectionView in this.fConnections)
				{
					lDuration += lConnectionView.Duration;
				}
				return lDuration;
			}
		}

		public long SessionReceivedBytes
		{
			get
			{
				long lBytes = 0;
				foreach (ConnectionView lConnectionView in this.fConnections)
				{
					lBytes += lConnectionView.BytesReceived;
				}
				return lBytes;
			}
		}

		public long SessionSentBytes
		{
			get
			{
				long lBytes = 0;
				foreach (ConnectionView lConnectionView in this.fConnections)
				{
					lBytes += lConnectionView.BytesSent;
				}
				return lBytes;
			}
		}

		[XmlIgnore]
		public SortableBindingList<StatInfo> WebContentInfoList
		{
			get { return this.fWebContentInfoList; }
		}

		[XmlIgnore]
		public SortableBindingList<StatInfo> WebMethodRequestInfoList
		{
			get { return this.fWebMethodRequestInfoList; }
		}

		[XmlIgnore]
		public SortableBindingList<StatInfo> WebUrlInfoList
		{
			get { return this.fWebUrlInfoList; }
		}
	}
}
