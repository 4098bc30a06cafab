/*
 * Parametrization variant of the local user interface document; unlike the monitoring variant, it
 * does not set IsMonitoringDoc and applies no device-access restriction.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs;

public sealed class LocalUserInterfaceParametrizationDocViewModel : LocalUserInterfaceDocViewModelBase
{
    public LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }
}
