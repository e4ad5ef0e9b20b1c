// Stand-in for Daldevel.ToolBox (an outside library that can't be had here): WaitCursor.
using System;
using System.Windows.Forms;

namespace Daldevel.ToolBox.Component
{
    /// <summary>
    /// Shows the wait cursor until disposed.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private Cursor fOldCursor;

        public WaitCursor()
        {
            fOldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = fOldCursor;
        }
    }
}
