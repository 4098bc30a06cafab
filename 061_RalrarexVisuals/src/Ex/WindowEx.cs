/*
 * Asks the desktop window manager to round a window's corners on Windows 11 through
 * DwmSetWindowAttribute. EnsureHandle creates the native handle if the window has none yet, so
 * this can run from a constructor before the window is shown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

using DevExpress.Utils;

namespace Ralrarex.Visuals.Ex
{
    public static class WindowEx
    {
        /// <summary>
        /// PreserveSig = false turns a failing HRESULT into an exception, which the catch in
        /// SetRoundedCornersIfWindows11 swallows.
        /// </summary>
        [DllImport("dwmapi.dll", CharSet = CharSet.Unicode, PreserveSig = false)]
        internal static extern void DwmSetWindowAttribute(IntPtr hwnd, DWMWINDOWATTRIBUTE attribute, ref DWM_WINDOW_CORNER_PREFERENCE pvAttribute, uint cbAttribute);

        public enum DWMWINDOWATTRIBUTE
        {
            DWMWA_WINDOW_CORNER_PREFERENCE = 33
        }

        public enum DWM_WINDOW_CORNER_PREFERENCE
        {
            DWMWCP_DEFAULT = 0,
            DWMWCP_DONOTROUND = 1,
            DWMWCP_ROUND = 2,
            DWMWCP_ROUNDSMALL = 3
        }

        public static void SetRoundedCornersIfWindows11(this Window window)
        {
            if (WindowsVersionProvider.IsWindows11)
            {
                try
                {
                    var hwnd = new WindowInteropHelper(window).EnsureHandle();
                    var attribute = DWMWINDOWATTRIBUTE.DWMWA_WINDOW_CORNER_PREFERENCE;
                    var pvAttribute = DWM_WINDOW_CORNER_PREFERENCE.DWMWCP_ROUND;
                    // The corner preference is passed as a 4-byte enum value, hence sizeof(int) as
                    // its size.
                    DwmSetWindowAttribute(hwnd, attribute, ref pvAttribute, sizeof(int));
                }
                catch (Exception)
                {
                    // Ignore
                }
            }
        }
    }
}
