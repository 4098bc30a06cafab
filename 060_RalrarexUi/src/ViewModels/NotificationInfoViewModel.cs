/*
 * Shows one notification in a dialog: fixed time text, live text, details and type, plus an
 * optional action button. While the notification is transient, a PropertyChangedDistributor
 * forwards its Text, Details and NotificationType changes to this view model. Once the
 * notification leaves the transient state, the distributor is dropped; Dispose also releases it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels
{
    public class NotificationInfoViewModel : Screen, IHaveOwnDialogButtons, IDisposable
    {
        private readonly INotification _historyItem;
        private Common.EventHandling.PropertyChangedDistributor _pcd;

        public NotificationInfoViewModel(INotification historyItem)
        {
            _historyItem = historyItem ?? throw new ArgumentNullException(nameof(historyItem));
            // DayOfWeek's enum name cut to three letters, then day.month.year hours:minutes; e.g.
            // a Monday gives "Mon, " followed by the formatted time.
            TimeText = $"{_historyItem.Time.DayOfWeek.ToString().Substring(0, 3)}, {_historyItem.Time:dd.MM.yyyy HH:mm}";

            // The action button is decided once here, so a notification still transient at
            // construction never gets one.
            if (!_historyItem.IsInTransientState && _historyItem.Action != null && _historyItem.Action.ShowInHistory)
            {
                DialogButtonDefinitions.Add(new DialogButtonDefinition(_historyItem.Action.Description, null, null, _historyItem.Action.Invoke, true));
            }

            if (_historyItem.IsInTransientState)
            {
                _pcd = new Common.EventHandling.PropertyChangedDistributor(_historyItem);
                _pcd.Add(nameof(INotification.Text), () => NotifyOfPropertyChange(nameof(Text)));
                _pcd.Add(nameof(INotification.Details), () => NotifyOfPropertyChange(nameof(Details)));
                _pcd.Add(nameof(INotification.NotificationType), () => NotifyOfPropertyChange(nameof(NotificationType)));

                // Watches its own trigger property so forwarding can stop once the transient phase
                // ends.
                _pcd.Add(nameof(INotification.IsInTransientState), DisposePcd);
            }
        }

        public NotificationType NotificationType => _historyItem.NotificationType;

        public string Text => _historyItem.Text;

        public string Details => _historyItem.Details;

        public string TimeText { get; }

        public List<DialogButtonDefinition> DialogButtonDefinitions { get; } = new List<DialogButtonDefinition>();

        public void Dispose()
        {
            _pcd?.Dispose();
        }

        private void DisposePcd()
        {
            // Still transient: keep forwarding; this callback may fire for changes that do not end
            // the transient state.
            if (_historyItem.IsInTransientState)
            {
                return;
            }

            if (_pcd != null)
            {
                _pcd.Dispose();
                _pcd = null;
            }
        }
    }
}
