/*
 * Pairs two StatInfo snapshots that share a statistic name and exposes, for bytes received, bytes
 * sent, call count and total duration, each side's value plus their difference and their percent
 * difference. A missing side reads as zero for every figure. The name comes from the first
 * snapshot when it is present, else from the second. No result is cached: each Diff and
 * DiffPercent getter reads the side getters again, and those trigger StatInfo's lazy
 * recalculation.
 */
namespace Daldevel.TcpSpy.Business
{
	public class StatCompareInfo
	{
		private StatInfo fStatInfo1;
		private StatInfo fStatInfo2;
		private string fStatName;

		public StatCompareInfo(StatInfo aStatInfo1, StatInfo aStatInfo2)
		{
			// When both sides are null, every field stays null, so all numeric getters return 0
			// and StatName returns null.
			if (aStatInfo1 == null && aStatInfo2 == null)
			{
				return;
			}

			this.fStatInfo1 = aStatInfo1;
			this.fStatInfo2 = aStatInfo2;
			if (aStatInfo1 != null)
			{
				this.fStatName = aStatInfo1.StatName;
			}
			else if (aStatInfo2 != null)
			{
				this.fStatName = aStatInfo2.StatName;
			}
		}

		public long BytesReceived1
		{
			get
			{
				if (this.fStatInfo1 == null)
				{
					return 0;
				}
				return this.fStatInfo1.TotalBytesReceived;
			}
		}

		public long BytesReceived2
		{
			get
			{
				if (this.fStatInfo2 == null)
				{
					return 0;
				}
				return this.fStatInfo2.TotalBytesReceived;
			}
		}

		/// <summary>
		/// When one side is zero, the result is the other side's value rather than a signed
		/// difference: 0 vs 500 gives 500, not -500. Only when both sides are non-zero is it side 1
		/// minus side 2, so 300 vs 500 gives -200.
		/// </summary>
		public double BytesReceivedDiff
		{
			get
			{
				if (this.BytesReceived2 == 0)
				{
					return (double)this.BytesReceived1;
				}
				if (this.BytesReceived1 == 0)
				{
					return (double)this.BytesReceived2;
				}
				return (double)this.BytesReceived1 - (double)this.BytesReceived2;
			}
		}

		/// <summary>
		/// The percentage is taken relative to side 2, so 300 vs 200 gives 50. Because side 2 is
		/// checked first, a zero side 2 gives 100 even when side 1 is also zero. A zero side 1
		/// gives -100. Both checks keep the division away from zero.
		/// </summary>
		public double BytesReceivedDiffPercent
		{
			get
			{
				if (this.BytesReceived2 == 0)
				{
					return 100;
				}
				if (this.BytesReceived1 == 0)
				{
					return -100;
				}
				return ((double)this.BytesReceived1 - (double)this.BytesReceived2) * 100 / (double)this.BytesReceived2;
			}
		}

		public long BytesSent1
		{
			get
			{
				if (this.fStatInfo1 == null)
				{
					return 0;
				}
				return this.fStatInfo1.TotalBytesSent;
			}
		}

		public long BytesSent2
		{
			get
			{
				if (this.fStatInfo2 == null)
				{
					return 0;
				}
				return this.fStatInfo2.TotalBytesSent;
			}
		}

		/// <summary>
		/// Same zero rules as BytesReceivedDiff.
		/// </summary>
		public double BytesSentDiff
		{
			get
			{
				if (this.BytesSent2 == 0)
				{
					return (double)this.BytesSent1;
				}
				if (this.BytesSent1 == 0)
				{
					return (double)this.BytesSent2;
				}
				return (double)this.BytesSent1 - (double)this.BytesSent2;
			}
		}

		/// <summary>
		/// Same zero rules as BytesReceivedDiffPercent.
		/// </summary>
		public double BytesSentDiffPercent
		{
			get
			{
				if (this.BytesSent2 == 0)
				{
					return 100;
				}
				if (this.BytesSent1 == 0)
				{
					return -100;
				}
				return ((double)this.BytesSent1 - (double)this.BytesSent2) * 100 / (double)this.BytesSent2;
			}
		}

		/// <summary>
		/// Counts the Calls list directly instead of reading CallCount, so no recalculation runs
		/// here.
		/// </summary>
		public long Call1
		{
			get
			{
				if (this.fStatInfo1 == null)
				{
					return 0;
				}
				return this.fStatInfo1.Calls.Count;
			}
		}

		public long Call2
		{
			get
			{
				if (this.fStatInfo2 == null)
				{
					return 0;
				}
				return this.fStatInfo2.Calls.Count;
			}
		}

		/// <summary>
		/// Same zero rules as BytesReceivedDiff, applied to call counts.
		/// </summary>
		public double CallDiff
		{
			get
			{
				if (this.Call2 == 0)
				{
					return (double)this.Call1;
				}
				if (this.Call1 == 0)
				{
					return (double)this.Call2;
				}
				return (double)this.Call1 - (double)this.Call2;
			}
		}

		public double CallDiffPercent
		{
			get
			{
				if (this.Call2 == 0)
				{
					return 100;
				}
				if (this.Call1 == 0)
				{
					return -100;
				}
				return ((double)this.Call1 - (double)this.Call2) * 100 / (double)this.Call2;
			}
		}

		public long Duration1
		{
			get
			{
				if (this.fStatInfo1 == null)
				{
					return 0;
				}
				return this.fStatInfo1.TotalDuration;
			}
		}

		public long Duration2
		{
			get
			{
				if (this.fStatInfo2 == null)
				{
					return 0;
				}
				return this.fStatInfo2.TotalDuration;
			}
		}

		/// <summary>
		/// Same zero rules as BytesReceivedDiff, applied to total durations.
		/// </summary>
		public double DurationDiff
		{
			get
			{
				if (this.Duration2 == 0)
				{
					return (double)this.Duration1;
				}
				if (this.Duration1 == 0)
				{
					return (double)this.Duration2;
				}
				return (double)this.Duration1 - (double)this.Duration2;
			}
		}

		public double DurationDiffPercent
		{
			get
			{
				if (this.Duration2 == 0)
				{
					return 100;
				}
				if (this.Duration1 == 0)
				{
					return -100;
				}
				return ((double)this.Duration1 - (double)this.Duration2) * 100 / (double)this.Duration2;
			}
		}

		public string StatName
		{
			get { return this.fStatName; }
		}

	}
}
