/*
 * Shows every device the device manager reports as a child of one tree node, and lets the user
 * sort, expand or collapse those children from a context menu. The constructor subscribes to
 * device creation and removal; each handler builds or finds the child view model, changes Children
 * through the UI thread, keeps a second list in arrival order, and then refreshes a placeholder
 * item that stands in for an empty list. Both sort commands rebuild Children from a new sequence
 * and refresh the placeholder afterwards. Dispose disposes the disposable children and
 * unsubscribes from both events.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class ConnectedDevicesItem : ItemSelectorStringWithContextMenuViewModel, IDisposable
    {
        private readonly IDeviceItemSelectorViewModelFactory _deviceItemSelectorViewModelFactory;
        private readonly IDeviceManager _deviceManager;

        /// <summary>
        /// Device view models in the order their creation events arrived, replayed by "Sort
        /// chronologically"; the placeholder is never added here, so this list holds only devices.
        /// </summary>
        private readonly List<IItemSelectorItemViewModel> _connectionChronologicallySortedList = new List<IItemSelectorItemViewModel>();

        /// <summary>
        /// A single placeholder instance, so Contains and Remove in ShowOrHideNoDevicesText find it
        /// by reference.
        /// </summary>
        private readonly IItemSelectorItemViewModel _noDevicesItem = new ItemSelectorStringViewModel(null, "Use 'Manage connections' to add a device.");

        public ConnectedDevicesItem(IDeviceManager deviceManager, IDeviceItemSelectorViewModelFactory deviceItemSelectorViewModelFactory) : base(deviceManager, "Connected devices")
        {
            _deviceManager = deviceManager;
            _deviceItemSelectorViewModelFactory = deviceItemSelectorViewModelFactory;
            Menu.Add(new ContextMenuItemViewModel("Sort alphabetically", SortAlphabetically));
            Menu.Add(new ContextMenuItemViewModel("Sort chronologically", SortConnectionSequentially));
            Menu.Add(new ContextMenuItemViewModel("Expand all", ExpandAll));
            Menu.Add(new ContextMenuItemViewModel("Collapse all", CollapseAll));

            deviceManager.DeviceCreated += DeviceManager_DeviceCreated;
            deviceManager.DeviceRemoved += DeviceManager_DeviceRemoved;

            // Runs once at construction so a tree that starts with no devices shows the
            // placeholder straight away.
            ShowOrHideNoDevicesText();
        }

        public void Dispose()
        {
            Children.OfType<IDisposable>().Apply(c => c.Dispose());
            _deviceManager.DeviceCreated -= DeviceManager_DeviceCreated;
            _deviceManager.DeviceRemoved -= DeviceManager_DeviceRemoved;
        }

        public void SortAlphabetically()
        {
            var items = new List<IItemSelectorItemViewModel>(Children);
            // Sorts a copy so Children is only touched in UpdateChildren; the comparison ignores
            // case in the current culture, and the placeholder, if present, is sorted along with
            // the devices.
            items.Sort((x, y) => string.Compare(x.Text, y.Text, StringComparison.CurrentCultureIgnoreCase));
            UpdateChildren(items);
        }

        public void SortConnectionSequentially()
        {
            // With no devices this list is empty, so Children is cleared and
            // ShowOrHideNoDevicesText puts the placeholder back.
            UpdateChildren(_connectionChronologicallySortedList);
        }

        public void ExpandAll()
        {
            foreach (var child in Children)
                child.IsExpanded = true;
        }

        public void CollapseAll()
        {
            foreach (var child in Children)
                child.IsExpanded = false;
        }

        private void DeviceManager_DeviceCreated(object sender, DeviceCreatedEventArgs e)
        {
            Logger.LogMethodEnter();

            var device = e.Device;

            // A DCP Profinet device gets no view model, so it never reaches Children or the
            // arrival list; its later removal finds no match and only refreshes the placeholder.
            if (e.Device is Common.Devices.Profinet.IDcpProfinetDevice)
            {
                // DCP device is not expected to be displayed.
                return;
            }
            var vm = _deviceItemSelectorViewModelFactory.CreateViewModel(device);
            // The factory's result is checked for null; on null nothing is added, but the
            // placeholder refresh below still runs.
            if (vm != null)
            {
                // Only the change to Children goes through the UI thread; the arrival-order list
                // is updated on the calling thread.
                Execute.OnUIThread(() => Children.Add(vm));
                _connectionChronologicallySortedList.Add(vm);
            }

            Execute.OnUIThread(ShowOrHideNoDevicesText);

            Logger.LogMethodLeave();
        }

        private void DeviceManager_DeviceRemoved(object sender, DeviceRemovedEventArgs e)
        {
            Logger.LogMethodEnter();

            // Finds the child by comparing its ItemModel with the removed device; the placeholder
            // has a null model, so it never matches a real device.
            var vm = Children.FirstOrDefault(c => c.ItemModel == e.Device);

            if (vm != null)
            {
                Execute.OnUIThread(() => Children.Remove(vm));
                _connectionChronologicallySortedList.Remove(vm);

                if (vm is IDisposable disposable)
                {
                    // Disposed only after it has left both collections.
                    disposable.Dispose();
                }
            }

            Execute.OnUIThread(ShowOrHideNoDevicesText);

            Logger.LogMethodLeave();
        }

        private void ShowOrHideNoDevicesText()
        {
            // App logic expects "noDevicesItem" to be located at root level of hierarchy,
            // so things like 'RemoveAllAsync' can work in future correctly. 
            if (Children.Any())
            {
                // The placeholder is removed only when some other child sits beside it:
                // [placeholder, deviceA] has count 2 and loses it, while [placeholder] alone has
                // count 1 and keeps it.
                if (Children.Contains(_noDevicesItem) && Children.Count > 1)
                {
                    Children.Remove(_noDevicesItem);
                }
            }
            else
            {
                // Empty Children, for example after the last device is removed or after sorting an
                // empty list, gets the placeholder back.
                Children.Add(_noDevicesItem);
            }
        }

        private void UpdateChildren(IEnumerable<IItemSelectorItemViewModel> items)
        {
            // Clearing first and re-adding means any placeholder in the new items is kept or
            // dropped by the check that follows.
            Children.Clear();
            Children.AddRange(items);
            ShowOrHideNoDevicesText();
        }

        private static readonly Common.Logging.ILogger Logger = Common.Logging.Logger<ConnectedDevicesItem>.Create();
    }
}
