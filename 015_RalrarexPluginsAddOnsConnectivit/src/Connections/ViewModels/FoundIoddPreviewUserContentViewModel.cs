/*
 * Closes the found-IODD preview dialog through the event aggregator. OK publishes a close request
 * and then runs a caller-supplied action, while Cancel only publishes the close request. The same
 * behaviour is exposed both as bound commands and as the OnOk and OnCancel methods.
 */
using System;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Communication.Events;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Connections.ViewModels
{
    public class FoundIoddPreviewUserContentViewModel : PropertyChangedBase
    {
        private readonly IEventAggregator _eventAggregator;

        public FoundIoddPreviewUserContentViewModel(Action okClickedAction, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // The publish task is not awaited, so the OK action runs without waiting for the close
            // request to be handled; a null action is skipped.
            OkCommand = new ActionCommand(() =>
                {
                    eventAggregator.PublishOnUIThreadAsync(new RequestIoddPreviewCloseEvent());
                    okClickedAction?.Invoke();
                });
            CancelCommand = new ActionCommand(() =>
                {
                    eventAggregator.PublishOnUIThreadAsync(new RequestIoddPreviewCloseEvent());
                });
        }

        public ActionCommand OkCommand { get; }
        public ActionCommand CancelCommand { get; }

        public void OnOk(Action okClickedAction)
        {
            _eventAggregator.PublishOnUIThreadAsync(new RequestIoddPreviewCloseEvent());
            okClickedAction?.Invoke();
        }

        public void OnCancel()
        {
            _eventAggregator.PublishOnUIThreadAsync(new RequestIoddPreviewCloseEvent());
        }
    }
}
