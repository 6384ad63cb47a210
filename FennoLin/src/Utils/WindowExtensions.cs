using System.Windows;

namespace FennoLin.Utils
{
    public static class WindowExtensions
    {
        /// <summary>
        /// Places the window in the bottom right corner of the desktop's work area.
        /// </summary>
        public static void SetPositionToDesktopBottomRightCorner(this Window window)
        {
            var workArea = SystemParameters.WorkArea;
            window.Left = workArea.Right - window.ActualWidth;
            window.Top = workArea.Bottom - window.ActualHeight;
        }
    }
}
