/*
 * Parametrization variant of the local user interface document: it adds nothing to its base, and
 * unlike the monitoring variant it neither sets IsMonitoringDoc nor restricts device access for
 * attached groups.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.OF10.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Parametrization.SubDocs
{
    public sealed class LocalUserInterfaceParametrizationDocViewModel : LocalUserInterfaceDocViewModelBase
    {
        public LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {

        }
    }
}
