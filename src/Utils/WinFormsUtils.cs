/*
 * Windows Forms helpers for icons, drag and drop, right-click row selection, title bar size and
 * tree views. The tree view methods have the signatures of ItemDrag and DragOver handlers.
 * Dragging the selected node starts a move, and while dragging over, the node under the cursor
 * expands and the view scrolls near its top or bottom edge. GetApplicationIcon relies on
 * ExtractIcon, which frees every native handle it receives and returns a managed copy.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Daldevel.Utils
{
    public static class WinFormsUtils
    {
        private const int DEFAULT_TITLE_BAR_HEIGHT = 19;

        #region General

        public static Icon GetApplicationIcon()
        {
            // A null entry assembly, or a location not ending in .exe in any case, yields null;
            // otherwise the small icon is extracted.
            if (Assembly.GetEntryAssembly() == null)
            {
                return null;
            }

            string lAssemblyLocation = Assembly.GetEntryAssembly().Location;
            if (lAssemblyLocation.EndsWith(".EXE", StringComparison.InvariantCultureIgnoreCase))
            {
                return ExtractIcon(lAssemblyLocation, false);
            }

            return null;
        }

        public static Rectangle CreateDragAndDropStartZone(int x, int y)
        {
            // Centres a DragSize box on the point: a 4 by 4 size at (100, 50) gives the rectangle
            // (98, 48, 4, 4).
            return new Rectangle(x - (SystemInformation.DragSize.Width / 2), y - (SystemInformation.DragSize.Height / 2), SystemInformation.DragSize.Width, SystemInformation.DragSize.Height);
        }

        #endregion

        #region DataGridView

        public static void DataGridViewSelectOnRightClick(Object aSender, MouseEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                DataGridView lDataGridView = aSender as DataGridView;

                if (lDataGridView == null)
                {
                    return;
                }

                // Selection is cleared first, so a right click on the header or empty area, where
                // RowIndex is -1, leaves no row selected.
                lDataGridView.ClearSelection();
                int lRowIndex = lDataGridView.HitTest(e.X, e.Y).RowIndex;

                if (lRowIndex > -1)
                {
                    lDataGridView.Rows[lRowIndex].Selected = true;
                }
            }
        }

        #endregion

        #region Icon

        public static Icon ExtractIcon(string aFile, bool aLarge)
        {
            IntPtr[] lIconOther = new IntPtr[1] { IntPtr.Zero };
            IntPtr[] lIconRequested = new IntPtr[1] { IntPtr.Zero };

            try
            {
                int lResult;

                if (aLarge)
                {
                    // ExtractIconEx takes the large-icon array first, so lIconRequested is passed
                    // first only when the large icon is asked for.
                    lResult = NativeMethods.ExtractIconEx(aFile, 0, lIconRequested, lIconOther, 1);
                }
                else
                {
                    lResult = NativeMethods.ExtractIconEx(aFile, 0, lIconOther, lIconRequested, 1);
                }

                if ((lResult > 0) && (lIconRequested[0] != IntPtr.Zero))
                {
                    // The icon is cloned because both native handles are destroyed in the finally
                    // block, and an icon made by FromHandle does not own its handle.
                    return (Icon)Icon.FromHandle(lIconRequested[0]).Clone();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                // Any exception during extraction returns null rather than propagating.
                return null;
            }
            finally
            {
                foreach (IntPtr[] lIcons in new[] { lIconRequested, lIconOther })
                {
                    foreach (IntPtr lPtr in lIcons)
                    {
                        if (lPtr != IntPtr.Zero)
                        {
                            NativeMethods.DestroyIcon(lPtr);
                        }
                    }
                }
            }
        }

        #endregion

        #region Title Bar

        public static int GetTitleBarHeightDelta()
        {
            // Positive when the system caption is taller than the constant; for example, a
            // CaptionHeight of 23 gives 4.
            return SystemInformation.CaptionHeight - DEFAULT_TITLE_BAR_HEIGHT;
        }

        #endregion

        #region TreeView

        /// <summary>
        /// True only when aParent is a strict ancestor of aNode. A node does not contain itself,
        /// and a null aParent matches no parent.
        /// </summary>
        public static bool TreeViewContainsNode(TreeNode aParent, TreeNode aNode)
        {
            if (aNode == null) return false;
            if (aNode.Parent == null) return false;
            if (aNode.Parent.Equals(aParent)) return true;

            // Walks up one parent per call: for Root > A > B, (Root, B) checks A, then recurses
            // with A, whose parent is Root.
            return TreeViewContainsNode(aParent, aNode.Parent);
        }

        public static void TreeViewAutoScroll(TreeView aTreeView, DragEventArgs e)
        {
            if (aTreeView == null) throw new ArgumentNullException("aTreeView");
            if (e == null) throw new ArgumentNullException("e");

            Point lDropPoint = aTreeView.PointToClient(new Point(e.X, e.Y));

            // Within 10 pixels of either edge the view scrolls one line; with a client height of
            // 200, Y = 195 scrolls down and Y = 5 scrolls up.
            if ((lDropPoint.Y + 10) > aTreeView.ClientSize.Height)
            {
                NativeMethods.SendMessage(aTreeView.Handle, NativeMethods.WM_VSCROLL, (IntPtr)NativeMethods.SB_LINEDOWN, 0);
            }
            else if (lDropPoint.Y < 10)
            {
                NativeMethods.SendMessage(aTreeView.Handle, NativeMethods.WM_VSCROLL, (IntPtr)NativeMethods.SB_LINEUP, 0);
            }
        }

        public static void TreeViewDefaultDragOver(object sender, DragEventArgs e)
        {
            if (e == null) throw new ArgumentNullException("e");

            TreeView lTreeView = sender as TreeView;
            if (lTreeView == null) return;

            Point lPos = lTreeView.PointToClient(new Point(e.X, e.Y));

            TreeNode lNode = lTreeView.GetNodeAt(lPos);
            if (lNode != null)
            {
                // Expanding the node under the cursor opens its children as drop targets.
                lNode.Expand();
            }

            TreeViewAutoScroll(lTreeView, e);
        }

        public static void TreeViewDefaultItemDrag(object sender, ItemDragEventArgs e)
        {
            // Throw an arg exception if e is null
            if (e == null) throw new ArgumentNullException("e");

            TreeView lTreeView = sender as TreeView;
            // Nothing is dragged unless the sender is a TreeView with a selected node; DoDragDrop
            // then runs until the drop ends.
            if (lTreeView == null || lTreeView.SelectedNode == null) return;

            lTreeView.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        #endregion
    }
}
