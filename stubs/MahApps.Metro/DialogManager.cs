// Stands in for MahApps.Metro's DialogManager and message dialog style (package MahApps.Metro, not
// served here): the message is shown in a plain WPF message box owned by the window.
using System.Threading.Tasks;
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative = 0
    }

    public static class DialogManager
    {
        /// <summary>
        /// Shows the message with an OK button and completes when it is closed.
        /// </summary>
        public static Task ShowMessageAsync(this MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative)
        {
            if (window != null)
            {
                MessageBox.Show(window, message, title);
            }
            else
            {
                MessageBox.Show(message, title);
            }

            return Task.CompletedTask;
        }
    }
}
