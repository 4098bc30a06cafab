/*
 * Builds the left-pane group for the PF20x second output, where a pin-function combo box drives
 * which of the analog-mode, set-point, analog start/stop, remote and polarity controls are
 * visible. Each of those controls gets a StateVisibilityCondition on that same pin-function
 * parameter. The analog-mode parameter is stored and observed, and each change of its value
 * relabels the temperature and flow analog start and stop controls with current (4 mA to 20 mA) or
 * voltage (0 V to 10 V) end points. Components are created once in
 * InitializeDeviceGroupComponents, and the change handler relies on the fields that method fills.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Remote;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Temperature;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.PF20x.Groups.LeftPane.Output;

/// <summary>
///     Represents a group which contains all settings of 2nd analog output in PF20x like switching, linear flow or
///     linear temperature etc.
/// </summary>
public class Output2GroupViewModel : DeviceGroupBaseViewModel<IPF20xDeviceModel>
{
    /// <summary>
    /// Analog start/stop controls whose DescriptionText is rewritten whenever the analog mode
    /// changes.
    /// </summary>
    private DeviceGroupTextAndTextBoxViewModel _flowAnalogStartVm;
    private DeviceGroupTextAndTextBoxViewModel _flowAnalogStopVm;
    /// <summary>
    /// Kept so the change handler can ask whether current or voltage mode is active.
    /// </summary>
    private IOutput2AnalogModeParameter _output2AnalogModeParameter;
    private DeviceGroupTextAndTextBoxViewModel _temperatureAnalogStartVm;
    private DeviceGroupTextAndTextBoxViewModel _temperatureAnalogStopVm;
    /// <summary>
    /// Temperature set-point controls, read only while wiring their visibility during
    /// initialization.
    /// </summary>
    private DeviceGroupTextAndTextBoxViewModel _temperatureSwitching1Vm;
    private DeviceGroupTextAndTextBoxViewModel _temperatureSwitching2Vm;

    /// <inheritdoc cref="Output2GroupViewModel" />
    public Output2GroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    /// <inheritdoc />
    public override string DisplayName => GroupTitles.Output2;

    /// <inheritdoc />
    /// <remarks>This group should be the 2nd group.</remarks>
    public override int SortingIndex => 2;

    /// <inheritdoc />
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is Docs.Bases.Output2DocViewModelBase;
    }

    /// <inheritdoc />
    protected override void InitializeDeviceGroupComponents()
    {
        // Stored and registered with Output2AnalogModeParameter_ValueChanged before any component
        // exists; the handler dereferences the four analog fields assigned further down in this
        // method.
        _output2AnalogModeParameter = AddToObservedParameters(DeviceModel.GetParameter<IOutput2AnalogModeParameter>(),
            Output2AnalogModeParameter_ValueChanged);

        // Visibility conditions for settings concerning temperature and flow will be configured in this method.
        var output2PinFunctionParameter = DeviceModel.GetParameter<IOutput2PinFunctionParameter>();
        // The pin-function box gets no visibility condition of its own; its value selects what the
        // rest of the group displays.
        _ = AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(output2PinFunctionParameter));
        var analogModeVm = AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IOutput2AnalogModeParameter>()));
        // The mode choice matters only for the analog pin functions: with FlowLinear,
        // TemperatureLinear or RemoteControl the box is visible, while the switching functions
        // hide it.
        var stateVisibilityCondition = new StateVisibilityCondition(output2PinFunctionParameter,
            new List<Enum>
            {
                OutputPinFunctionParameterBase.States.FlowLinear,
                OutputPinFunctionParameterBase.States.TemperatureLinear,
                OutputPinFunctionParameterBase.States.RemoteControl
            });
        analogModeVm.AddVisibilityCondition(stateVisibilityCondition);

        _temperatureSwitching1Vm = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput2TemperatureSetPoint1Parameter>()));
        _temperatureSwitching2Vm = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput2TemperatureSetPoint2Parameter>()));
        // One condition object is shared by both set points, so both appear together only when the
        // pin function is TemperatureSwitching.
        var temperatureSwitchingVisibilityCondition =
            new StateVisibilityCondition(output2PinFunctionParameter,
                OutputPinFunctionParameterBase.States.TemperatureSwitching);
        _temperatureSwitching1Vm.AddVisibilityCondition(temperatureSwitchingVisibilityCondition);
        _temperatureSwitching2Vm.AddVisibilityCondition(temperatureSwitchingVisibilityCondition);

        var flowSwitching1Vm = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput2FlowSetPoint1Parameter>()));
        var flowSwitching2Vm = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput2FlowSetPoint2Parameter>()));
        // Same pairing for the flow set points, tied to FlowSwitching.
        var flowSwitchingVisibilityCondition = new StateVisibilityCondition(output2PinFunctionParameter,
            OutputPinFunctionParameterBase.States.FlowSwitching);
        flowSwitching1Vm.AddVisibilityCondition(flowSwitchingVisibilityCondition);
        flowSwitching2Vm.AddVisibilityCondition(flowSwitchingVisibilityCondition);

        var analogSwitchingRemoteRelatedVm = AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IOutput2RemoteSwitchingModeParameter>()));
        // Remote switching mode is shown only for RemoteRelatedSwitching.
        var analogSwitchingRemoteRelatedCondition = new StateVisibilityCondition(output2PinFunctionParameter,
            OutputPinFunctionParameterBase.States.RemoteRelatedSwitching);
        analogSwitchingRemoteRelatedVm.AddVisibilityCondition(analogSwitchingRemoteRelatedCondition);

        _temperatureAnalogStartVm = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput2TemperatureAnalogStartParameter>()));
        _temperatureAnalogStopVm = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput2TemperatureAnalogStopParameter>()));
        // Shared by both the temperature start and stop controls, shown only for
        // TemperatureLinear.
        var temperatureAnalogStopCondition = new StateVisibilityCondition(output2PinFunctionParameter,
            OutputPinFunctionParameterBase.States.TemperatureLinear);
        _temperatureAnalogStartVm.AddVisibilityCondition(temperatureAnalogStopCondition);
        _temperatureAnalogStopVm.AddVisibilityCondition(temperatureAnalogStopCondition);

        _flowAnalogStartVm = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput2FlowAnalogStartParameter>()));
        _flowAnalogStopVm = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput2FlowAnalogStopParameter>()));
        // Likewise shared by both the flow start and stop controls, shown only for FlowLinear.
        var flowAnalogStopCondition = new StateVisibilityCondition(output2PinFunctionParameter,
            OutputPinFunctionParameterBase.States.FlowLinear);
        _flowAnalogStartVm.AddVisibilityCondition(flowAnalogStopCondition);
        _flowAnalogStopVm.AddVisibilityCondition(flowAnalogStopCondition);

        var remoteAnalogValueVm = AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IOutput2RemoteAnalogValueParameter>()));
        // The remote analog value appears only for RemoteControl, the third state that also shows
        // the analog-mode box.
        var remoteAnalogValueCondition = new StateVisibilityCondition(output2PinFunctionParameter,
            OutputPinFunctionParameterBase.States.RemoteControl);
        remoteAnalogValueVm.AddVisibilityCondition(remoteAnalogValueCondition);

        // Added before the polarity section so it sits between the output controls and polarity.
        AddSection(new DeviceGroupEmptySectionViewModel());

        // Polarity sits in its own titled section so one VisibilityCondition on the section covers
        // the radio box inside it.
        var polaritySection = AddSection(new DeviceGroupSectionViewModel("Polarity"));
        _ = polaritySection.AddComponent(
            new DeviceGroupRadioBoxViewModel(DeviceModel.GetParameter<IOutput2PolarityParameter>()));
        // Polarity applies to the two switching functions only, so the section is hidden for the
        // linear, remote and remote-related functions.
        var stateCondition = new StateVisibilityCondition(output2PinFunctionParameter,
            new List<Enum>
            {
                OutputPinFunctionParameterBase.States.FlowSwitching,
                OutputPinFunctionParameterBase.States.TemperatureSwitching
            });
        polaritySection.VisibilityCondition = stateCondition;
    }

    /// <summary>
    /// Picks the label pair from the active analog mode. For example, switching the mode to voltage
    /// turns "Start value (4 mA)" into "Start value (0 V)" and "Stop value (20 mA)" into "Stop
    /// value (10 V)" on both the temperature and flow controls.
    /// </summary>
    private void UpdateDescriptionTextOfAnalogStartStopVms()
    {
        // Current is tested first, so if both checks were true the mA labels would win.
        if (_output2AnalogModeParameter.IsCurrentActive())
        {
            _temperatureAnalogStartVm.DescriptionText = "Start value (4 mA)";
            _temperatureAnalogStopVm.DescriptionText = "Stop value (20 mA)";
            _flowAnalogStartVm.DescriptionText = "Start value (4 mA)";
            _flowAnalogStopVm.DescriptionText = "Stop value (20 mA)";
        }
        else if (_output2AnalogModeParameter.IsVoltageActive())
        {
            _temperatureAnalogStartVm.DescriptionText = "Start value (0 V)";
            _temperatureAnalogStopVm.DescriptionText = "Stop value (10 V)";
            _flowAnalogStartVm.DescriptionText = "Start value (0 V)";
            _flowAnalogStopVm.DescriptionText = "Stop value (10 V)";
        }
        else
        {
            // A mode that is neither current nor voltage is treated as an error, with the
            // exception naming ActualDeviceState.
            throw new ArgumentOutOfRangeException(nameof(_output2AnalogModeParameter.ActualDeviceState));
        }
    }

    /// <summary>
    /// Sender and event data are ignored; any value change simply reapplies the labels from the
    /// parameter's current state.
    /// </summary>
    private void Output2AnalogModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateDescriptionTextOfAnalogStartStopVms();
    }
}
