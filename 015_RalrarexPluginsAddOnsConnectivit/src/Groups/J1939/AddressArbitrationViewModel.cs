/*
 * Starts J1939 address arbitration on the CAN channel that was last selected, for J1939 documents
 * only. UpdateCurrentItem stores the channel. StartAddressClaim runs the arbitration of that
 * channel's manager in a separately started task, registers the task with the notification service
 * as a progress entry, awaits it, and shows any exception in an error dialog.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939
{
    public class AddressArbitrationViewModel : GroupContentViewModelBase
    {
        private readonly ICoreServices _coreService;
        private readonly IJ1939DeviceManager _j1939DeviceManager;
        private ICanChannel? _canChannel;

        public AddressArbitrationViewModel(IJ1939DeviceManager j1939DeviceManager, ICoreServices coreService)
        {
            _j1939DeviceManager = j1939DeviceManager;
            _coreService = coreService;
        }

        /// <summary>
        /// Unlike a read-only override, this sort index can be changed by derived classes; it
        /// starts at 4.
        /// </summary>
        public override int SortingIndex { get; protected set; } = 4;

        public override string DisplayName => "Address claim";

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is J1939DocViewModel;
        }
        
        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // Items that are not CAN channels keep the previously stored channel.
            if (item.ItemModel is not ICanChannel channel)
            {
                return;
            }

            _canChannel = channel;
            Refresh();
        }

        public async Task StartAddressClaim()
        {
            try
            {
                // The task is created cold and started explicitly so the same task object can be
                // handed to the notification service and then awaited.
                var task = new Task(() =>
                {
                    _j1939DeviceManager.GetChannelManagerForChannel(_canChannel).StartAddressArbitration();
                });
                task.Start();
                _coreService.NotificationService.Notify(task, new TaskOptions("Performing address claim", "Sending address claim request and address claim."));
                // Awaiting rethrows an exception from the arbitration, so the catch below reports
                // it.
                await task;
            }
            catch (Exception e)
            {
                await _coreService.WindowManager.ShowDialogAsync(new DialogViewModel("Error while sending address claim", $"Could not perform address claim: {e.Message}"));
            }
        }
    }
}
