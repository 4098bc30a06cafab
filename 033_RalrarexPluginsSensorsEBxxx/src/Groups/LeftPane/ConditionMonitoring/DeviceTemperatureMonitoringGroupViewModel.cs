/*
 * Builds the left-pane settings group for device temperature monitoring, shown only beside the
 * device-temperature condition-monitoring document. The base class provides DeviceModel.
 * InitializeDeviceGroupComponents then adds, in this order, an enable combo box, a unit combo box
 * when the model has one, and text boxes for the minimum and maximum temperature.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.ConditionMonitoring;

using Docs.ConditionMonitoring.SubDocs;
using Help;

public class DeviceTemperatureMonitoringGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    public DeviceTemperatureMonitoringGroupViewModel(IDeviceModelManager deviceModelManager,
        IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager)
    {
        // The help id is fixed, so it is assigned once here rather than being picked per model
        // type.
        helpTipServiceAllocator.Assign(this, HelpIds.CmDeviceTemperature);
    }

    public override int SortingIndex => 1;

    public override string DisplayName => GroupTitles.DeviceTemperatureMonitoring;
    
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is DeviceTemperatureCmDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Enable, min and max are fetched without a HasParameter check, so every model shown with
        // this document is expected to provide them.
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<TemperatureMonitoringEnableParameter>()));

        // Only the unit is guarded, and its label is passed explicitly rather than taken from the
        // parameter.
        if (DeviceModel.HasParameter<ITemperatureUnitParameter>())
            AddComponent(new DeviceGroupTextAndComboBoxViewModel("Temperature unit", DeviceModel.GetParameter<ITemperatureUnitParameter>()));

        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MinTemperatureSettingsParameter>()));
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MaxTemperatureSettingsParameter>()));
    }
}
