/*
 * Builds the input-settings group for flex sensors on the monitoring and parametrization
 * documents. It lists the temperature at the lower and upper range values as editable boxes and
 * shows the connection type as a state. A blank spacer section and a "Wire break" section follow.
 * The wire-break current box is added only for device models that have that parameter.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Wire;
using Ralrarex.Plugins.Sensors.PTxx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Plugins.Sensors.PTxx.Docs;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.LeftPane.Flex;

public class FlexAnalogInputGroupViewModel : DeviceGroupBaseViewModel<PTxxDeviceModelBase>
{
    public FlexAnalogInputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.InputSettings;
    public override int SortingIndex => 3;

    /// <summary>
    /// The `or` pattern applies to the type test, so the group appears when the item is a flex
    /// sensor and the document is either of the two types.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
        item.ItemModel is IFlexSensor &&
        doc is MonitoringDocViewModel or ParametrizationDocViewModel;

    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(
                DeviceModel.GetParameter<IOutputTemperatureAtLrvParameter>()));

        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(
                DeviceModel.GetParameter<IOutputTemperatureAtUrvParameter>()));

        AddComponent(
            new DeviceGroupTextAndTextBlockParameterStateViewModel(
                DeviceModel.GetParameter<ConnectionTypeParameter>()));

        // An empty section separates the range and connection rows from the wire break block.
        AddSection(new DeviceGroupEmptySectionViewModel());
        
        var wireBreakSection =
            AddSection(
                new DeviceGroupSectionViewModel(
                    "Wire break"));

        // The toggle is given the Enabled and Disabled states of WireBreakDetectParameter as its
        // two positions.
        wireBreakSection.
            AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel(
                    DeviceModel.GetParameter<IWireBreakDetectParameter>(),
                    WireBreakDetectParameter.States.Enabled,
                    WireBreakDetectParameter.States.Disabled));

        // Checking HasParameter first means models without a wire break current parameter simply
        // get no box for it.
        if (DeviceModel.HasParameter<IWireBreakCurrentParameter>())
        {
            wireBreakSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<IWireBreakCurrentParameter>()));
        }
    }
}
