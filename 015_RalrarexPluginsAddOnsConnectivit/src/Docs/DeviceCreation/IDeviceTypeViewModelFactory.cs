/*
 * Builds a DeviceTypeViewModel wrapping the supplied device factory.
 */
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    public interface IDeviceTypeViewModelFactory
    {
        DeviceTypeViewModel CreateDeviceTypeViewModel(IDeviceFactory deviceFactory);
    }
}
