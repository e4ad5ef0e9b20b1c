// The original images are missing: every image below is a blank (transparent) 16x16 placeholder.
using System.Drawing;

namespace Daldevel.TcpSpy.Properties
{
    /// <summary>
    /// The images the forms name. Each read gives a new Bitmap, as a ResourceManager does, since
    /// GuiHelper.GetTransparentImage changes the bitmap it is given.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap Clear { get { return Blank(); } }
        internal static Bitmap Close { get { return Blank(); } }
        internal static Bitmap Compare { get { return Blank(); } }
        internal static Bitmap configuration { get { return Blank(); } }
        internal static Bitmap Flag { get { return Blank(); } }
        internal static Bitmap Help { get { return Blank(); } }
        internal static Bitmap InsertMarker { get { return Blank(); } }
        internal static Bitmap Inspector { get { return Blank(); } }
        internal static Bitmap LogFile { get { return Blank(); } }
        internal static Bitmap Messages { get { return Blank(); } }
        internal static Bitmap New { get { return Blank(); } }
        internal static Bitmap Open { get { return Blank(); } }
        internal static Bitmap Options { get { return Blank(); } }
        internal static Bitmap Pause { get { return Blank(); } }
        internal static Bitmap Refresh { get { return Blank(); } }
        internal static Bitmap Run { get { return Blank(); } }
        internal static Bitmap RunUrl { get { return Blank(); } }
        internal static Bitmap Save { get { return Blank(); } }
        internal static Bitmap Stats { get { return Blank(); } }
        internal static Bitmap Stop { get { return Blank(); } }
        internal static Bitmap Triggers { get { return Blank(); } }
        internal static Bitmap ViewConnection { get { return Blank(); } }
    }
}
