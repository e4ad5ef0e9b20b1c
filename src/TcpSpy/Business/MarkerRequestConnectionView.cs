/*
 * Request placeholder that is timed on creation: start and end both take the current time.
 */
using System;

using Daldevel.TcpSpy.Business.Options;

namespace Daldevel.TcpSpy.Business
{
	public class MarkerRequestConnectionView : RequestConnectionView
	{
		public MarkerRequestConnectionView() {
			this.StartTime = DateTime.Now;
			this.EndTime = DateTime.Now;
		}
	}
}
