using Daldevel.TcpSpy.Business;

namespace Daldevel.TcpSpy.Frames.Inspectors
{
    /// <summary>
    /// Base of the inspectors: remembers the connection view last loaded.
    /// </summary>
    public class FreBaseInspector : FreBase
    {
        /// <summary>
        /// Shown instead of the data when the connection did not keep all of it.
        /// </summary>
        protected const string DATA_NOT_AVAILABLE = "Data not available, check your options";

        private ConnectionView fCurrentConnectionView;

        public virtual void LoadConnectionView(ConnectionView aConnectionView)
        {
            fCurrentConnectionView = aConnectionView;
        }

        public ConnectionView CurrentConnectionView
        {
            get { return fCurrentConnectionView; }
        }
    }
}
