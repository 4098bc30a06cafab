using System;
using System.Diagnostics;
using Ralrarex.Common.Notifications;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Hands files to the programs of the operating system.
    /// </summary>
    public static class SystemApps
    {
        /// <summary>
        /// Opens the folder in the system's file explorer, with the file selected when one is named.
        /// </summary>
        public static void OpenInWindowsExplorer(this string directory, string fileName = null)
        {
            var arguments = fileName == null ? $"\"{directory}\"" : $"/select,\"{System.IO.Path.Combine(directory, fileName)}\"";
            Process.Start(new ProcessStartInfo("explorer.exe", arguments))?.Dispose();
        }

        /// <summary>
        /// Opens the file in the program the system shell opens its type with; tells the user when
        /// that fails and returns false.
        /// </summary>
        public static bool TryOpenInDefaultApplication(string filePath, INotificationService notificationService)
        {
            try
            {
                Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true })?.Dispose();
                return true;
            }
            catch (Exception e)
            {
                notificationService?.NotifyError("File could not be opened", $"\"{filePath}\": {e.Message}");
                return false;
            }
        }
    }
}
