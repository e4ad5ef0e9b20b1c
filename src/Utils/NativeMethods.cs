using System;
using System.Runtime.InteropServices;

namespace Daldevel.Utils
{
    /// <summary>
    /// Win32 imports used by SystemUtils and WinFormsUtils. Under Mono they are not reached or
    /// fail into the callers' catch.
    /// </summary>
    internal static class NativeMethods
    {
        public const int WM_VSCROLL = 0x0115;
        public const int SB_LINEUP = 0;
        public const int SB_LINEDOWN = 1;

        [DllImport("kernel32.dll")]
        public static extern bool SetProcessWorkingSetSize(IntPtr aProcess, int aMinimumWorkingSetSize, int aMaximumWorkingSetSize);

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern int ExtractIconEx(string aFile, int aIconIndex, IntPtr[] aIconLarge, IntPtr[] aIconSmall, int aIcons);

        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr aIcon);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr aWnd, int aMsg, IntPtr aWParam, int aLParam);
    }
}
