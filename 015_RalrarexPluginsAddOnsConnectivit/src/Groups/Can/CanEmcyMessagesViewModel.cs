/*
 * Lists the most recent CANopen emergency message per node for the current CAN channel.
 * UpdateCurrentItem clears the list and replaces the channel subscription, which is filtered to
 * the EMCY function type. Each received frame is handled on the UI thread, where it replaces any
 * earlier entry from the same node.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using Ralrarex.Common.Signals;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public class CanEmcyMessagesViewModel : GroupContentViewModelBase
    {
        private IDisposable _emcySubscription;

        public ObservableCollection<EmcyMessageViewModel> LastReceivedEmcyMessages { get; }
            = new BindableCollection<EmcyMessageViewModel>();

        public override int SortingIndex => 3;
        public override string DisplayName => "Last Emergency Messages";
        public bool AnyMessages => LastReceivedEmcyMessages.Any();

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is CanOpenDocViewModel;
        }

        public override void Dispose()
        {
            // The subscription is the only resource this class owns; disposing it stops further
            // messages.
            _emcySubscription?.Dispose();
            base.Dispose();
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            if (item.ItemModel is not ICanChannel canChannel)
            {
                return;
            }

            LastReceivedEmcyMessages.Clear();

            // Disposing the old subscription first means frames from a previously selected channel
            // stop arriving.
            _emcySubscription?.Dispose();
            _emcySubscription = canChannel.Subscribe(NewEmcyMessage, new CanOpenMessageFilter(FunctionType.Emcy));

            Refresh();
        }

        private void NewEmcyMessage(Sample<CanFrame> sample)
        {
            // The collection is bound to the view, so changes are marshalled to the UI thread.
            Execute.OnUIThreadAsync(() =>
            {
                var newEmcyMsg = new EmcyMessage(0, sample);
                var newVm = new EmcyMessageViewModel(newEmcyMsg);

                // Keeps one entry per node: the old one is removed and the new one is appended, so
                // the newest message ends up last. For example, messages from nodes 5, 7, then 5
                // leave the list ordered 7, 5.
                var existingItem = LastReceivedEmcyMessages.FirstOrDefault(x => x.NodeId == newVm.NodeId);

                if (existingItem is not null)
                {
                    LastReceivedEmcyMessages.Remove(existingItem);
                }

                LastReceivedEmcyMessages.Add(newVm);

                NotifyOfPropertyChange(nameof(AnyMessages));

                return Task.CompletedTask;
            });
        }
    }
}
