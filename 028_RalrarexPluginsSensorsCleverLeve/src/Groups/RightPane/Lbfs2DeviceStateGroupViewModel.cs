/*
 * Builds the condition-data group for CleverLevel devices on a ConfigBus sensor, showing a
 * calculated status text and four indicators. Each indicator reads the same states parameter as an
 * int bit mask and picks its colour from a pair of states whose predicates test one bit, so
 * exactly one state of each pair matches any value. The components are added only if the model has
 * both the states parameter and the calculated status parameter; otherwise the group stays empty.
 */
using Ralrarex.Common.Flex.Devices.ConfigBus;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.RightPane;

public class Lbfs2DeviceStateGroupViewModel : DeviceGroupBaseViewModel<CleverLevelDeviceModelBase>
{
    /// <summary>
    /// Bit masks within the states value, each a distinct power of two so flags can be set
    /// together; for example value 5 is 1 plus 4, meaning switch 1 activated and the green LED
    /// flashing.
    /// </summary>
    private const int DeviceSwitch1WasActivated = 1;
    private const int DeviceSwitch2WasActivated = 2;
    private const int GreenLedFlashing = 4;
    private const int BlueLedFlashing = 8;

    public Lbfs2DeviceStateGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.ConditionData;

    public override int SortingIndex => 2;

    public override bool IsOnAlternativePane => true;

	public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        => item.ItemModel is ConfigBusSensor && doc is DeviceDocBaseViewModel<CleverLevelDeviceModelBase>;

    protected override void InitializeDeviceGroupComponents()
    {
        if (DeviceModel.HasParameter<IStatesParameter>() && DeviceModel.HasParameter<DeviceStatusCalculatedParameter>())
        {
            var statusesParameter = DeviceModel.GetParameter<IStatesParameter>();
            var calculatedStatusParameter = DeviceModel.GetParameter<DeviceStatusCalculatedParameter>();

            // The cast to IStringParameter requires the calculated status parameter to implement
            // that interface; if it did not, the cast would throw InvalidCastException while the
            // group is built.
            AddComponent(new DeviceGroupTextAndTextBlockParameterStringViewModel((IStringParameter)calculatedStatusParameter));

            var switch1Component = AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Switch 1", statusesParameter));
            // Clear bit gives the inactive colour, set bit the active colour; with value 2, switch
            // 1 shows inactive while switch 2 shows active. Every state passes an empty text, so
            // only the colour tells the states apart.
            switch1Component.States.Add(new StateIndicatorState<int>(i => (i & DeviceSwitch1WasActivated) == 0, string.Empty, Visuals.SensorPlugin.SignalColors.InActiveColor));
            switch1Component.States.Add(new StateIndicatorState<int>(i => (i & DeviceSwitch1WasActivated) != 0, string.Empty, Visuals.SensorPlugin.SignalColors.ActiveColor));

            var switch2Component = AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Switch 2", statusesParameter));
            switch2Component.States.Add(new StateIndicatorState<int>(
                i => (i & DeviceSwitch2WasActivated) == 0, string.Empty, Visuals.SensorPlugin.SignalColors.InActiveColor));
            switch2Component.States.Add(new StateIndicatorState<int>(
                i => (i & DeviceSwitch2WasActivated) != 0, string.Empty, Visuals.SensorPlugin.SignalColors.ActiveColor));

            var greenLedComponent = AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Green LED", statusesParameter));
            greenLedComponent.States.Add(new StateIndicatorState<int>(
                i => (i & GreenLedFlashing) == 0, string.Empty, Visuals.SensorPlugin.SignalColors.InActiveColor));
            // The green LED uses the Green colour rather than the generic active colour when bit 4
            // is set.
            greenLedComponent.States.Add(new StateIndicatorState<int>(
                i => (i & GreenLedFlashing) != 0, string.Empty, Visuals.SensorPlugin.SignalColors.Green));

            var blueLedComponent = AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel("Blue LED", statusesParameter));
            blueLedComponent.States.Add(new StateIndicatorState<int>(
                i => (i & BlueLedFlashing) == 0, string.Empty, Visuals.SensorPlugin.SignalColors.InActiveColor));
            // The blue LED's set state uses the diagnosis value colour.
            blueLedComponent.States.Add(new StateIndicatorState<int>(
                i => (i & BlueLedFlashing) != 0, string.Empty, Visuals.SensorPlugin.SignalColors.DiagnosisValueColor));
        }
    }
}
