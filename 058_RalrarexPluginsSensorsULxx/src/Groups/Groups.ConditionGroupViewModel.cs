/*
 * Builds the condition-data group for the 101015 device model, listed under the ConditionData
 * title with sort index 4 on the alternative pane. It joins monitoring and parametrization
 * documents and fills itself with three components. Each component wraps a parameter fetched by
 * type from the inherited DeviceModel and cast to the interface its view model takes, so those
 * parameters must already be attached to the model.
 */
namespace Ralrarex.Plugins.Sensors.ULxx.Groups;

using Common.PluginInterfaces;
using Common.PluginInterfaces.AddOn;
using Common.SensorPlugin.DeviceLayer.DeviceModel;
using Docs;
using Visuals.SensorPlugin.Groups;
using Visuals.SensorPlugin.Groups.ElementaryComponents;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

public class ConditionGroupViewModel : DeviceGroupBaseViewModel<ULxxDeviceModel101015>
{
    public ConditionGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.ConditionData;
        
    public override int SortingIndex => 4;

    public override bool IsOnAlternativePane => true;

    /// <summary>
    /// Ignores the item and decides by document type alone; any other document kind returns false.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
    }
        
    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel(
            (ILongParameter)DeviceModel.GetParameter<DeviceStateParameter>()));
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
            (INumericParameter)DeviceModel.GetParameter<DeviceTemperatureLongParameter>()));
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(
            (INumericParameter)DeviceModel.GetParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc.Ssc1SwitchCountParameter>()));
    }
}
