using Ralrarex.Common.Devices.Profinet;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices
{
    /// <summary>
    /// The entry of a PROFINET device found by DCP that is not configured yet.
    /// </summary>
    public class ProfinetDeviceViewModel : DeviceItemViewModel
    {
        public ProfinetDeviceViewModel(IDcpProfinetDevice device, ICoreServices coreServices)
            : base(coreServices, device, coreServices.NameService.GetName(device), "Icon_Master")
        {
        }
    }
}
