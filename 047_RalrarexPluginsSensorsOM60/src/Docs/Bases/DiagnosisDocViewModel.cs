/*
 * Shows the device's detailed status as its one component, on a document attached to every
 * DevicePage with sorting index 2. The monitoring and parametrization tabbed docs attach there
 * with indices 0 and 1.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;
using Ralrarex.Plugins.Sensors.OM60.Pages;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Bases;

public class DiagnosisDocViewModel : DeviceDocBaseViewModel<OM60DeviceModelBase>
{
    public DiagnosisDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => DocTitles.ConditionMonitoring;

    public override int SortingIndex => 2;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }

    protected override void InitializeDeviceDocComponents()
    {
        // Unlike the output group, this lookup is not preceded by HasParameter, so the device
        // model must provide the parameter.
        AddDeviceDocComponent(new DetailedDeviceStatusViewModel(DeviceModel.GetParameter<IDetailedDeviceStateParameter>()));
    }
}
