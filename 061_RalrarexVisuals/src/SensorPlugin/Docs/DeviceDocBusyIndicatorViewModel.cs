/*
 * Placeholder doc component with a text slot; its Dispose does nothing.
 */
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

public class DeviceDocBusyIndicatorViewModel : DocViewModelBase, IDeviceDocComponent
{
    public string AdditionalInformation { get; set; }

    public void Dispose()
    {
    }
}
