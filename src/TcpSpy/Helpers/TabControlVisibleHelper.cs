using System.Collections.Generic;
using System.Windows.Forms;

namespace Daldevel.TcpSpy.Helpers
{
    /// <summary>
    /// Shows or hides the pages of a tab control, which has no per-page visibility: hidden pages
    /// are taken out of TabPages and put back at their original place. A page not set is visible.
    /// </summary>
    public class TabControlVisibleHelper
    {
        private readonly TabControl fTabControl;
        /// <summary>
        /// The pages in the order the tab control held them when the helper was created.
        /// </summary>
        private readonly List<TabPage> fTabPages = new List<TabPage>();
        private readonly Dictionary<TabPage, bool> fVisible = new Dictionary<TabPage, bool>();

        public TabControlVisibleHelper(TabControl aTabControl)
        {
            fTabControl = aTabControl;
            foreach (TabPage lTabPage in aTabControl.TabPages)
            {
                fTabPages.Add(lTabPage);
            }
        }

        /// <summary>
        /// Takes effect at the next UpdateControl.
        /// </summary>
        public bool this[TabPage aTabPage]
        {
            get
            {
                bool lVisible;
                return !fVisible.TryGetValue(aTabPage, out lVisible) || lVisible;
            }
            set { fVisible[aTabPage] = value; }
        }

        /// <summary>
        /// Only the pages whose state changed are removed or inserted, so an unchanged control is
        /// left alone. The selected page stays selected unless it was hidden.
        /// </summary>
        public void UpdateControl()
        {
            TabPage lSelectedTab = fTabControl.SelectedTab;
            int lIndex = 0;
            foreach (TabPage lTabPage in fTabPages)
            {
                bool lPresent = fTabControl.TabPages.Contains(lTabPage);
                if (this[lTabPage])
                {
                    // Every visible page before this one is already in place, so lIndex is its
                    // position.
                    if (!lPresent)
                    {
                        fTabControl.TabPages.Insert(lIndex, lTabPage);
                    }
                    lIndex++;
                }
                else if (lPresent)
                {
                    fTabControl.TabPages.Remove(lTabPage);
                }
            }

            if (lSelectedTab != null && fTabControl.TabPages.Contains(lSelectedTab) && fTabControl.SelectedTab != lSelectedTab)
            {
                fTabControl.SelectedTab = lSelectedTab;
            }
        }
    }
}
