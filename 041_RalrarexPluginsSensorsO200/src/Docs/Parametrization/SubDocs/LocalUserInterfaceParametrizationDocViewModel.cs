using Caliburn.Micro;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Factories.Load;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Factories.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Factories.Save;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Code;
using Ralrarex.Common.Interfaces.EventAggregating;
using Ralrarex.Common.SensorPlugin.DeviceLayer.Connection.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.Connection;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs
{
    /// <summary>
    /// Parametrization variant of the local user interface doc; unlike the monitoring variant it
    /// does not set IsMonitoringDoc and does not restrict device access.
    /// </summary>
    public sealed class LocalUserInterfaceParametrizationDocViewModel : Bases.LocalUserInterfaceDocViewModelBase
    {
        public LocalUserInterfaceParametrizationDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }
    }
}
