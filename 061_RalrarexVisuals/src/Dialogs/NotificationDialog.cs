/*
 * Reports an error in two ways at once. It writes the message, the exception's text and the
 * exception itself to a user-facing log. It then opens a single-button "Error" dialog over the
 * application's main window.
 */
using Ralrarex.Common.Logging;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Windows;

namespace Ralrarex.Visuals.Dialogs
{
    public static class NotificationDialog
    {
        public static void NotifyError(ILogger logger, string msg, Exception exc)
        {
            // exc must not be null, because its Message is read here.
            logger.ForUser().Error(exc, msg + ": " + exc.Message);
            DialogManager.ShowMessageAsync(
                Application.Current.MainWindow as MetroWindow,
                "Error",
                msg,
                MessageDialogStyle.Affirmative);
        }

        public static void NotifyError<TCaller>(TCaller caller, string msg, Exception exc)
        {
            var logger = Logger<TCaller>.Create();
            NotifyError(logger, msg, exc);
        }
    }
}
