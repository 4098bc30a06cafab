/*
 * Parametrization variant of the local user interface document. It adds nothing to the shared base
 * and, unlike the monitoring variant, neither sets IsMonitoringDoc nor restricts device access for
 * attached groups.
 */
using Caliburn.Micro;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs
{
    public sealed class LocalUserInterfaceParametrizationDocViewModel : Bases.LocalUserInterfaceDocViewModelBase
    {
        /// <summary>
        /// Passes the manager straight to the base.
        /// </summary>
        public LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }
    }
}
