/*
 * Keeps a most-recently-used list of file names and mirrors it into a menu's drop-down items.
 * Closing a file moves it to the front and trims the list. Opening a file takes it off the list.
 * Each change rebuilds the menu once a menu item has been supplied through UpdateControls.
 */
using System;
using System.Collections.Generic;

namespace Daldevel.TcpSpy.Business.Options
{
	public class MruInfo
	{
		private List<string> fFileNames = new List<string>();

		private int fMaxItem = 5;
		private System.Windows.Forms.ToolStripMenuItem fToolStripMenuItem;

		public event EventHandler OnOpen;

		/// <summary>
		/// The clicked menu item is passed on as sender; its Tag holds the file name.
		/// </summary>
		private void MenuItem_Click(object sender, EventArgs e) {
			if (OnOpen != null) {
				OnOpen(sender, e);
			}
		}
		
		public void CloseFile(string aFileName) {
			if (string.IsNullOrEmpty(aFileName)) {
				return;
			}

			fFileNames.Remove(aFileName);
			fFileNames.Insert(0, aFileName);

			// Only one entry is dropped from the end: with MaxItem 5 and five names, closing a
			// sixth file puts it first and removes the oldest.
			if (fFileNames.Count > MaxItem) {
				fFileNames.RemoveAt(fFileNames.Count - 1);
			}

			UpdateControls();
		}

		public void OpenFile(string aFileName) {
            if (string.IsNullOrEmpty(aFileName)) {
				return;
			}

			fFileNames.Remove(aFileName);

			UpdateControls();
		}
		
		public void UpdateControls(System.Windows.Forms.ToolStripMenuItem aToolStripMenuItem) {
			fToolStripMenuItem = aToolStripMenuItem;
			UpdateControls();
		}

		public void UpdateControls() {
			if (fToolStripMenuItem == null) {
				return;
			}

			fToolStripMenuItem.DropDownItems.Clear();

			foreach (string vName in fFileNames) {
				System.Windows.Forms.ToolStripMenuItem vItem = new System.Windows.Forms.ToolStripMenuItem(vName);
				vItem.Tag = vName;
				vItem.Click += new EventHandler(MenuItem_Click);
				fToolStripMenuItem.DropDownItems.Add(vItem);
			}
		}

		public string[] Items {
			get { return fFileNames.ToArray(); }
			// Replaces the list without rebuilding the menu.
			set { 
				fFileNames.Clear();
				fFileNames.AddRange(value);
			}
		}

		public int MaxItem {
			get { return fMaxItem; }
			set { fMaxItem = value; }
		}
	}
}
