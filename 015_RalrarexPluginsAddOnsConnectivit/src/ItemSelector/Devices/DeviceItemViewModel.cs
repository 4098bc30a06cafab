/*
 * Base of the item selector's device entries. It stores the device and the core services and
 * derives an icon pair from one base icon name. It also keeps the shown text in step with the name
 * service by handling its rename events. Dispose removes that handler and disposes each disposable
 * child, so an override must call the base.
 */
using System;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Services.Names;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices
{
    /// <summary>
    /// The item selector's entry of a device: its name (as the name service gives it, renamed
    /// with it) and its icon from the add-on's resources.
    /// </summary>
    public abstract class DeviceItemViewModel : ItemSelectorIconStringViewModel, IDisposable
    {
        protected DeviceItemViewModel(ICoreServices coreServices, IDevice device, string text, string icon)
            : base(device, text, coreServices.ResourceManager)
        {
            CoreServices = coreServices;
            Device = device;
            CoreServices.NameService.RenameEvent += NameService_RenameEvent;
            // The active icon name adds "Active" to the base, e.g. "Icon_Sensor" gives
            // "Icon_SensorActive".
            SetDeviceDisplayIcons(icon, icon + "Active", "ConnectivityPlugin");
        }

        public IDevice Device { get; }

        protected ICoreServices CoreServices { get; }

        public virtual void Dispose()
        {
            CoreServices.NameService.RenameEvent -= NameService_RenameEvent;
            foreach (var child in Children.OfType<IDisposable>())
            {
                child.Dispose();
            }
        }

        private void NameService_RenameEvent(object sender, RenameEventArgs e)
        {
            // Only a rename of this device's unique id updates the text, and the new name is read
            // back from the name service.
            if (e.Id == Device.Identity?.UniqueId)
            {
                Text = CoreServices.NameService.GetName(Device);
            }
        }
    }
}
