/*
 * Registers, for the H501xx hub models built on it, sixteen port signals, a reset command, a fixed
 * list of configuration and diagnostic parameters, and one validator. The Attach overrides call
 * the inherited generic Attach helpers with type arguments, so each item is named by its type and
 * none is constructed in this class. The constructor only forwards its four dependencies to
 * DeviceModelBase, and the hub title is left to concrete models.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Error;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ModuleConfiguration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.H501xx.Parameters;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Diagnosis;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Input;
using Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

namespace Ralrarex.Plugins.Sensors.H501xx;

/// <inheritdoc />
public abstract class H501xxDeviceModelBase : DeviceModelBase
{
    /// <summary>
    /// Abstract, so each concrete model must supply a title; nothing in this class reads it.
    /// </summary>
    public abstract string HubTitle { get; }

    /// <summary>
    /// Protected and without a body: all dependency handling happens in DeviceModelBase, so an
    /// instance only comes from a derived model.
    /// </summary>
    protected H501xxDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Attaches eight input and then eight output port signals for ports 0 to 7; it does not call
    /// the base implementation, so whatever that would attach is not added here.
    /// </summary>
    protected override void AttachSignals()
    {
        AttachSignal<InputPort0P4Signal>();
        AttachSignal<InputPort1P4Signal>();
        AttachSignal<InputPort2P4Signal>();
        AttachSignal<InputPort3P4Signal>();
        AttachSignal<InputPort4P4Signal>();
        AttachSignal<InputPort5P4Signal>();
        AttachSignal<InputPort6P4Signal>();
        AttachSignal<InputPort7P4Signal>();

        AttachSignal<OutputPort0P4Signal>();
        AttachSignal<OutputPort1P4Signal>();
        AttachSignal<OutputPort2P4Signal>();
        AttachSignal<OutputPort3P4Signal>();
        AttachSignal<OutputPort4P4Signal>();
        AttachSignal<OutputPort5P4Signal>();
        AttachSignal<OutputPort6P4Signal>();
        AttachSignal<OutputPort7P4Signal>();
    }
    
    protected override void AttachCommands()
    {
        // The reset command is named by its full namespace, unlike the other types here, and is
        // attached before base.AttachCommands runs, so it comes ahead of any commands the base
        // adds.
        AttachCommand<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.DeviceResetCommand>();

        // Dropping this call would skip whatever the base class attaches as commands.
        base.AttachCommands();
    }
    
    /// <summary>
    /// Like AttachSignals, this override does not call the base implementation.
    /// </summary>
    protected override void AttachParameters()
    {
        AttachParameter<ModuleIdentificationParameter>();
        AttachParameter<UserSerialNumberParameter>();
        AttachParameter<CurrentLimitParameter>();
        AttachParameter<DisableGeneralDiagnosisParameter>();
        // Each per-channel family below has eight types with odd suffixes 1 to 15, the same count
        // as the eight port signals on each side.
        AttachParameter<DioChannelConfigurationParameter1>();
        AttachParameter<DioChannelConfigurationParameter3>();
        AttachParameter<DioChannelConfigurationParameter5>();
        AttachParameter<DioChannelConfigurationParameter7>();
        AttachParameter<DioChannelConfigurationParameter9>();
        AttachParameter<DioChannelConfigurationParameter11>();
        AttachParameter<DioChannelConfigurationParameter13>();
        AttachParameter<DioChannelConfigurationParameter15>();
        // Input extension, debounce and inversion repeat the same eight suffixes as the channel
        // configuration above.
        AttachParameter<InputSignalExtensionParameter1>();
        AttachParameter<InputSignalExtensionParameter3>();
        AttachParameter<InputSignalExtensionParameter5>();
        AttachParameter<InputSignalExtensionParameter7>();
        AttachParameter<InputSignalExtensionParameter9>();
        AttachParameter<InputSignalExtensionParameter11>();
        AttachParameter<InputSignalExtensionParameter13>();
        AttachParameter<InputSignalExtensionParameter15>();
        AttachParameter<InputDebounceFilterParameter1>();
        AttachParameter<InputDebounceFilterParameter3>();
        AttachParameter<InputDebounceFilterParameter5>();
        AttachParameter<InputDebounceFilterParameter7>();
        AttachParameter<InputDebounceFilterParameter9>();
        AttachParameter<InputDebounceFilterParameter11>();
        AttachParameter<InputDebounceFilterParameter13>();
        AttachParameter<InputDebounceFilterParameter15>();
        AttachParameter<InvertInputLogicParameter1>();
        AttachParameter<InvertInputLogicParameter3>();
        AttachParameter<InvertInputLogicParameter5>();
        AttachParameter<InvertInputLogicParameter7>();
        AttachParameter<InvertInputLogicParameter9>();
        AttachParameter<InvertInputLogicParameter11>();
        AttachParameter<InvertInputLogicParameter13>();
        AttachParameter<InvertInputLogicParameter15>();
        // Failsafe and recovery behaviour use the same eight suffixes.
        AttachParameter<OutputFailsafeBehaviorParameter1>();
        AttachParameter<OutputFailsafeBehaviorParameter3>();
        AttachParameter<OutputFailsafeBehaviorParameter5>();
        AttachParameter<OutputFailsafeBehaviorParameter7>();
        AttachParameter<OutputFailsafeBehaviorParameter9>();
        AttachParameter<OutputFailsafeBehaviorParameter11>();
        AttachParameter<OutputFailsafeBehaviorParameter13>();
        AttachParameter<OutputFailsafeBehaviorParameter15>();
        AttachParameter<OutputRecoveryBehaviorParameter1>();
        AttachParameter<OutputRecoveryBehaviorParameter3>();
        AttachParameter<OutputRecoveryBehaviorParameter5>();
        AttachParameter<OutputRecoveryBehaviorParameter7>();
        AttachParameter<OutputRecoveryBehaviorParameter9>();
        AttachParameter<OutputRecoveryBehaviorParameter11>();
        AttachParameter<OutputRecoveryBehaviorParameter13>();
        AttachParameter<OutputRecoveryBehaviorParameter15>();
        AttachParameter<DeviceStateParameter>();
        AttachParameter<DetailedDeviceStateParameter>();
        // Unlike the other parameters, this one is configured through the returned builder: it is
        // bound to variable V_Temperature_C, with the number format set to Default.
        AttachParameter<DeviceTemperatureLongParameter>()
            .WithVariableId("V_Temperature_C")
            .WithSubIndex(0) // Force the subindex
            .WithNumberFormat(NumberFormat.Default)
            .WithFactor(0.001f);
        // Attached without builder calls, so it keeps its own defaults rather than the variable
        // and scaling set above.
        AttachParameter<DeviceTemperatureFahrenheitParameter>();
        AttachParameter<ActualPowerSupplyVoltageLongParameter>();
        AttachParameter<PowerSupplyStateParameter>();
        AttachParameter<ErrorCountParameter>();
        // Short-circuit detection closes the list with the same eight suffixes.
        AttachParameter<ShortCircuitDetectionParameter1>();
        AttachParameter<ShortCircuitDetectionParameter3>();
        AttachParameter<ShortCircuitDetectionParameter5>();
        AttachParameter<ShortCircuitDetectionParameter7>();
        AttachParameter<ShortCircuitDetectionParameter9>();
        AttachParameter<ShortCircuitDetectionParameter11>();
        AttachParameter<ShortCircuitDetectionParameter13>();
        AttachParameter<ShortCircuitDetectionParameter15>();
    }
    
    protected override void AttachValidators()
    {
        // Only this one validator is attached; its three arguments are passed to IoddValidator as
        // given.
        AttachValidator(new IoddValidator(1, 0, 0));
    }
}
