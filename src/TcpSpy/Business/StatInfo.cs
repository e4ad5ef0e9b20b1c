/*
 * Collects ConnectionView calls under one name and derives the count, minimum, maximum and total
 * of bytes received, bytes sent and duration. AddCall and RemoveCall only change the list and mark
 * the figures stale. The next read of any figure getter runs Calculate, which rebuilds every
 * figure from the whole list and clears the stale mark. Calls exposes the live list, so items
 * added or removed through it directly do not mark the figures stale.
 */
using System;
using System.Collections.Generic;

namespace Daldevel.TcpSpy.Business
{
	public class StatInfo
	{
		private int fCallCount;
		private long fMinBytesReceived;
		private long fMinBytesSent;
		private long fMinDuration;
		private long fMaxBytesReceived;
		private long fMaxBytesSent;
		private long fMaxDuration;
		/// <summary>
		/// Set by AddCall and RemoveCall and cleared by Calculate; while it is false, getters
		/// return the cached figures unchanged.
		/// </summary>
		private bool fNeedCalculate;
		private long fTotalBytesReceived;
		private long fTotalBytesSent;
		private long fTotalDuration;
		private string fStatName;
		private SortableBindingList<ConnectionView> fCalls = new SortableBindingList<ConnectionView>();

		public StatInfo(string aStatName)
		{
			this.fStatName = aStatName;
		}

		/// <summary>
		/// A minimum of 0 means "not yet set", so the next call's value replaces it instead of
		/// being compared. Tracing durations 0, 40, 10 gives 0, then 40, then 10. Maxima need only
		/// Math.Max because Calculate resets them to 0.
		/// </summary>
		private void SetMinMax(ConnectionView aConnectionView)
		{
			if (this.fMinBytesReceived == 0)
				this.fMinBytesReceived = aConnectionView.BytesReceived;
			else
				this.fMinBytesReceived = Math.Min(aConnectionView.BytesReceived, this.fMinBytesReceived);

			if (this.fMinBytesSent == 0)
				this.fMinBytesSent = aConnectionView.BytesSent;
			else
				this.fMinBytesSent = Math.Min(aConnectionView.BytesSent, this.fMinBytesSent);

			if (this.fMinDuration == 0)
				this.fMinDuration = aConnectionView.Duration;
			else
				this.fMinDuration = Math.Min(aConnectionView.Duration, this.fMinDuration);

			this.fMaxBytesReceived = Math.Max(aConnectionView.BytesReceived, this.fMaxBytesReceived);
			this.fMaxBytesSent = Math.Max(aConnectionView.BytesSent, this.fMaxBytesSent);
			this.fMaxDuration = Math.Max(aConnectionView.Duration, this.fMaxDuration);
		}

		public void AddCall(ConnectionView aConnectionView)
		{
			// A null call is ignored and does not mark the figures stale.
			if (aConnectionView == null)
			{
				return;
			}
			this.fCalls.Add(aConnectionView);
			this.fNeedCalculate = true;
		}

		private void Calculate()
		{
			if (this.fNeedCalculate == false) return;

			// Every figure is reset and rebuilt from the full list, so removing a call needs no
			// subtraction.
			this.fCallCount = 0;
			this.fMinBytesReceived = 0;
			this.fMinBytesSent = 0;
			this.fMinDuration = 0;
			this.fMaxBytesReceived = 0;
			this.fMaxBytesSent = 0;
			this.fMaxDuration = 0;

			this.fTotalBytesReceived = 0;
			this.fTotalBytesSent = 0;
			this.fTotalDuration = 0;

			foreach (ConnectionView conView in this.fCalls)
			{
				SetMinMax(conView);

				this.fCallCount += 1;
				this.fTotalBytesReceived += conView.BytesReceived;
				this.fTotalBytesSent += conView.BytesSent;
				this.fTotalDuration += conView.Duration;
			}

			this.fNeedCalculate = false;
		}

		public void RemoveCall(ConnectionView aConnectionView)
		{
			if (aConnectionView == null) return;
			// The figures are marked stale even when the item was not in the list.
			this.fCalls.Remove(aConnectionView);
			this.fNeedCalculate = true;
		}

		public int CallCount
		{
			get
			{
				this.Calculate();
				return this.fCallCount;
			}
		}

		public SortableBindingList<ConnectionView> Calls
		{
			get { return this.fCalls; }
		}

		public long MinBytesReceived
		{
			get
			{
				this.Calculate();
				return this.fMinBytesReceived;
			}
		}

		public long MinBytesSent
		{
			get
			{
				this.Calculate();
				return this.fMinBytesSent;
			}
		}

		public long MinDuration
		{
			get
			{
				this.Calculate();
				return this.fMinDuration;
			}
		}

		public long MaxBytesReceived
		{
			get
			{
				this.Calculate();
				return this.fMaxBytesReceived;
			}
		}

		public long MaxBytesSent
		{
			get
			{
				this.Calculate();
				return this.fMaxBytesSent;
			}
		}

		public long MaxDuration
		{
			get
			{
				this.Calculate();
				return this.fMaxDuration;
			}
		}

		public long TotalBytesReceived
		{
			get
			{
				this.Calculate();
				return this.fTotalBytesReceived;
			}
		}

		public long TotalBytesSent
		{
			get
			{
				this.Calculate();
				return this.fTotalBytesSent;
			}
		}

		public long TotalDuration
		{
			get
			{
				this.Calculate();
				return this.fTotalDuration;
			}
		}

		public string StatName
		{
			get { return this.fStatName; }
		}
	}
}
