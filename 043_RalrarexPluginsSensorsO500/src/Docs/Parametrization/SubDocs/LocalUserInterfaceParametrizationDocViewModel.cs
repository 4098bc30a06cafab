/*
 * Parametrization variant of the local user interface document; unlike the monitoring variant, it
 * does not set IsMonitoringDoc and does not restrict device access for groups.
 */
using Ralrarex.Plugins.Sensors.O500.Docs.Bases;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Parametrization.SubDocs
{
    public sealed class LocalUserInterfaceParametrizationDocViewModel : LocalUserInterfaceDocViewModelBase
    {
        public LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }
    }
}
