namespace Daldevel.TcpSpy.Business
{
	/// <summary>
	/// One row of the compare summary grid: a total of both sessions.
	/// </summary>
	public class StatCompareSummary
	{
		private string fTitle;
		private double fValue1;
		private double fValue2;

		public StatCompareSummary(string aTitle, double aValue1, double aValue2)
		{
			this.fTitle = aTitle;
			this.fValue1 = aValue1;
			this.fValue2 = aValue2;
		}

		public double Difference
		{
			get { return this.fValue1 - this.fValue2; }
		}

		/// <summary>
		/// Relative to the second session, as StatCompareInfo: a zero second value gives 100, a
		/// zero first value -100; 150 vs 100 gives 50.
		/// </summary>
		public double DifferencePercent
		{
			get
			{
				if (this.fValue2 == 0)
				{
					return 100;
				}
				if (this.fValue1 == 0)
				{
					return -100;
				}
				return (this.fValue1 - this.fValue2) * 100 / this.fValue2;
			}
		}

		public string Title
		{
			get { return this.fTitle; }
		}

		public double Value1
		{
			get { return this.fValue1; }
		}

		public double Value2
		{
			get { return this.fValue2; }
		}
	}
}
