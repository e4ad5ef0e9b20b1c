/*
 * Holds one request's raw chunks in live lists and times the request with a stopwatch that Open
 * starts. Each added chunk clears Analysed and records the elapsed milliseconds. Close turns the
 * last such tick into Duration, sets the status to Closed and may derive BytesSent from the sent
 * header.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Daldevel.TcpSpy.Business
{
	public class RequestConnectionView : ConnectionView
	{
		private List<byte[]> fReceivedData = new List<byte[]>();
		private Stopwatch fRequestStopwatch = new Stopwatch();
		private List<byte[]> fSentData = new List<byte[]>();
		private long fLastTransmissionTick = 0;
		private Guid fRequestID;

		public void AddReceivedData(byte[] aReceivedData) {
			this.Analysed = false;
			fLastTransmissionTick = fRequestStopwatch.ElapsedMilliseconds;
			fReceivedData.Add(aReceivedData);
		}

		public void AddSentData(byte[] aSentData) {
			this.Analysed = false;
			fLastTransmissionTick = fRequestStopwatch.ElapsedMilliseconds;
			fSentData.Add(aSentData);
		}

		public void Close() {
			fRequestStopwatch.Stop();

			// Duration runs to the last chunk, not to Close: chunks at 120 ms and 480 ms, then
			// Close at 900 ms, give 480.
			this.Duration = fLastTransmissionTick;
			this.Status = ConnectionStatus.Closed;
			this.EndTime = DateTime.Now;
			
			// If all is good we use this value to avoid calculation again from web sent data.
			if (this.SentHttpHeader.ContentLength >= 0 && this.SentHttpHeader.HeaderLength >= 0) {
				this.BytesSent = this.SentHttpHeader.HeaderLength + this.SentHttpHeader.ContentLength;
			}

		}

		public void Open() {
			fRequestStopwatch.Start();
		}

		public override bool ShouldSerializeReceivedData() {
			return true;
		}

		public override bool ShouldSerializeSentData() {
			return true;
		}

		/// <summary>
		/// Returns the stored list itself, so chunks added through AddReceivedData show up in it.
		/// </summary>
		public override List<byte[]> ReceivedData {
			get { return fReceivedData; }
		}

		public Guid RequestID {
			get { return fRequestID; }
			set { fRequestID = value; }
		}

		public override List<byte[]> SentData {
			get { return fSentData; }
		}
	}
}
