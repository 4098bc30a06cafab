// Stands in for MahApps.Metro's DialogManager and message dialog types (package MahApps.Metro, not
// served here): the message is shown in a plain WPF message box owned by the window.
using System.Threading.Tasks;
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative = 0,
        AffirmativeAndNegative = 1
    }

    public enum MessageDialogResult
    {
        Canceled = -1,
        Negative = 0,
        Affirmative = 1
    }

    public static class DialogManager
    {
        /// <summary>
        /// Shows the message with an OK button (Affirmative) or OK and Cancel (AffirmativeAndNegative)
        /// and completes with the button chosen.
        /// </summary>
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative)
        {
            var buttons = style == MessageDialogStyle.Affirmative ? MessageBoxButton.OK : MessageBoxButton.OKCancel;
            var answer = window != null
                ? MessageBox.Show(window, message, title, buttons)
                : MessageBox.Show(message, title, buttons);
            var result = answer == MessageBoxResult.OK ? MessageDialogResult.Affirmative : MessageDialogResult.Negative;
            return Task.FromResult(result);
        }
    }
}
