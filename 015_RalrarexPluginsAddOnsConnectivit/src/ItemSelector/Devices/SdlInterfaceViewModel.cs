/*
 * Item-selector entry of an SDL interface. Its children are rebuilt from scratch at construction
 * and on each SubDevicesChanged, with one entry per sub-device that is an ISdlSensor; other
 * sub-devices get no entry.
 */
using System;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Sdl.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices
{
    /// <summary>
    /// The entry of an SDL interface, with an entry per sensor connected through it.
    /// </summary>
    public class SdlInterfaceViewModel : DeviceItemViewModel
    {
        private readonly ISdlInterface _sdlInterface;

        public SdlInterfaceViewModel(ISdlInterface sdlInterface, ICoreServices coreServices)
            : base(coreServices, sdlInterface, coreServices.NameService.GetName(sdlInterface), "Icon_Usb")
        {
            _sdlInterface = sdlInterface;
            _sdlInterface.SubDevicesChanged += SdlInterface_SubDevicesChanged;
            UpdateSensors();
        }

        public override void Dispose()
        {
            // Unsubscribing first stops a rebuild on a disposed entry; base.Dispose then disposes
            // the current children.
            _sdlInterface.SubDevicesChanged -= SdlInterface_SubDevicesChanged;
            base.Dispose();
        }

        private void SdlInterface_SubDevicesChanged(object sender, EventArgs e)
        {
            UpdateSensors();
        }

        private void UpdateSensors()
        {
            // Old entries are disposed before Clear so that their rename subscriptions are
            // released, and the ToList copy is what the loop enumerates.
            foreach (var child in Children.OfType<IDisposable>().ToList())
            {
                child.Dispose();
            }

            Children.Clear();
            foreach (var sensor in _sdlInterface.SubDevices.OfType<ISdlSensor>())
            {
                Children.Add(new SdlSensorViewModel(sensor, CoreServices));
            }
        }
    }
}
