/*
 * Shows a device with no specific view model as a plain text item. When the device reports
 * sub-device changes, it rebuilds its children as nested items of the same kind, and Dispose
 * removes that subscription.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class UnknownDeviceViewModel : ItemSelectorStringViewModel, IDisposable
    {
        private readonly IDevice _device;

        public UnknownDeviceViewModel(object itemModel) : this(itemModel, string.Empty)
        {
        }

        public UnknownDeviceViewModel(object itemModel, string text) : base(itemModel, text, false)
        {
            if (itemModel is IDevice device)
            {
                _device = device;
                // Falls back to the given text when the device has no identity or its name is
                // null.
                Text = device.Identity?.Name ?? text;

                if (_device is ISubDevicesCanChange s)
                {
                    s.SubDevicesChanged += SubdevicesCanChange_SubDevicesChanged;
                }
            }
        }

        private void SubdevicesCanChange_SubDevicesChanged(object sender, EventArgs e)
        {
            // Children are rebuilt from the current SubDevices list on every change, each as a new
            // nested UnknownDeviceViewModel.
            Children.Clear();

            if (ItemModel is IDevice d)
            {
                foreach (var subDevice in d.SubDevices)
                {
                    Children.Add(new UnknownDeviceViewModel(subDevice));
                }
            }
        }

        public void Dispose()
        {
            if (_device is ISubDevicesCanChange s)
            {
                s.SubDevicesChanged -= SubdevicesCanChange_SubDevicesChanged;
            }
        }
    }
}
