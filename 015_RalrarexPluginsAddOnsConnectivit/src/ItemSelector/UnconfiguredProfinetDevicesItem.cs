/*
 * Keeps a root tree node listing unconfigured ProfiNet devices as the device manager creates and
 * removes them. Created devices that implement IDcpProfinetDevice get a child from the view model
 * factory, and removal events drop and dispose the child for that device. The node is visible only
 * while it has children, and Dispose disposes the children and unsubscribes from both events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using Ralrarex.Common.Devices.Profinet;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class UnconfiguredProfinetDevicesItem : ItemSelectorStringWithContextMenuViewModel, IDisposable
    {
        private static readonly ILogger Logger = Logger<UnconfiguredProfinetDevicesItem>.Create();
        private readonly IDeviceItemSelectorViewModelFactory _deviceItemSelectorViewModelFactory;
        private readonly IDeviceManager _deviceManager;

        public UnconfiguredProfinetDevicesItem(IDeviceManager deviceManager, IDeviceItemSelectorViewModelFactory deviceItemSelectorViewModelFactory) : base(deviceManager, "Unconfigured ProfiNet Devices",
       false, false)
        {
            _deviceManager = deviceManager;
            _deviceItemSelectorViewModelFactory = deviceItemSelectorViewModelFactory;
            // Context menu entry that reorders the current children in place.
            Menu.Add(new ContextMenuItemViewModel("Sort alphabetically", SortAlphabetically, true));

            _deviceManager.DeviceRemoved += DeviceManager_DeviceRemoved;
            _deviceManager.DeviceCreated += DeviceManager_DeviceCreated;
            SetVisibility();
        }

        public void Dispose()
        {
            Children.OfType<IDisposable>().Apply(c => c.Dispose());
            _deviceManager.DeviceRemoved -= DeviceManager_DeviceRemoved;
            _deviceManager.DeviceCreated -= DeviceManager_DeviceCreated;
        }

        public void SortAlphabetically()
        {
            var items = new List<IItemSelectorItemViewModel>(Children);
            // Uses the items' default comparer, so the order depends on how the child view models
            // compare themselves.
            items.Sort();
            UpdateChildren(items);
        }

        public override void Filter(string searchText)
        {
            // While the node has no children it is not filtered, so the search does not make it visible
            // with no children.
            if (Children.Count > 0)
            {
                base.Filter(searchText);
            }
        }

        private void DeviceManager_DeviceCreated(object sender, DeviceCreatedEventArgs e)
        {
            // Created devices of any other type are ignored here.
            if (e.Device is IDcpProfinetDevice)
            {
                AddUnconfiguredDevice(sender, e);
            }
        }

        private void AddUnconfiguredDevice(object sender, DeviceCreatedEventArgs e)
        {
            var device = e.Device;
            var vm = _deviceItemSelectorViewModelFactory.CreateViewModel(device);
            // A null result from the factory means the device gets no child.
            if (vm != null)
            {
                // Children is changed through Execute.OnUIThread so the bound collection is
                // updated on the UI thread.
                Execute.OnUIThread(() => { Children.Add(vm); });
                vm.IsSelected = true;
                SetVisibility();
            }
        }

        private void DeviceManager_DeviceRemoved(object sender, DeviceRemovedEventArgs e)
        {
            Logger.LogMethodEnter("", "DeviceManager_DeviceRemoved");

            // The child is found by comparing ItemModel with the removed device, so events for
            // devices without a child do nothing.
            var vm = Children.FirstOrDefault(c => c.ItemModel == e.Device);
            if (vm != null)
            {
                Execute.OnUIThread(() => { Children.Remove(vm); });

                if (vm is IDisposable vmDisposable)
                {
                    vmDisposable.Dispose();
                }

                SetVisibility();
            }

            Logger.LogMethodLeave("", "DeviceManager_DeviceRemoved");
        }

        private void UpdateChildren(IEnumerable<IItemSelectorItemViewModel> items)
        {
            Children.Clear();
            Children.AddRange(items);
        }

        private void SetVisibility()
        {
            // Hides the whole node while it has no children and shows it again with the first
            // child.
            VisibleChildOrSelf = Children.Count > 0;
        }
    }
}
