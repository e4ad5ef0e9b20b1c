// Stand-in for Daldevel.ToolBox (an outside library that can't be had here): SplashScreenManager.
using System.Windows.Forms;

namespace Daldevel.ToolBox.Component
{
    /// <summary>
    /// Shows one splash form modeless on the calling thread until CloseSplashScreen.
    /// </summary>
    public static class SplashScreenManager
    {
        private static Form fSplashScreen;

        public static void ShowSplashScreen(Form aSplashScreen)
        {
            fSplashScreen = aSplashScreen;
            fSplashScreen.Show();
            fSplashScreen.Refresh();
            Application.DoEvents();
        }

        public static void CloseSplashScreen()
        {
            if (fSplashScreen != null)
            {
                fSplashScreen.Close();
                fSplashScreen = null;
            }
        }
    }
}
