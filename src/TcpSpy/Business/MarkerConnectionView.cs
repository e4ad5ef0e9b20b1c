/*
 * Connection placeholder whose construction stamps both start and end with the current time.
 */
using System;

using Daldevel.TcpSpy.Business.Options;

namespace Daldevel.TcpSpy.Business
{
	public class MarkerConnectionView : ConnectionView
	{
		public MarkerConnectionView() {
			this.StartTime = DateTime.Now;
			this.EndTime = DateTime.Now;
		}
	}
}
