/*
 * Holds the configuration shared by AxMvp device models by overriding three attach hooks of
 * DeviceModelBase. The commands hook registers four reset commands. The parameters hook registers
 * the temperature, supply-voltage and state parameters, and scales the numeric readings with a
 * factor. It also registers a group of diagnosis flags that all depend on the detailed device
 * state. The validators hook adds one IODD validator.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters.Diagnosis;

namespace Ralrarex.Plugins.Sensors.AxMvp;

/// <summary>
/// The class is abstract, so only derived models are created from it. It holds no fields and only
/// overrides the attach hooks.
/// </summary>
public abstract class AxMvpDeviceModelBase : DeviceModelBase
{
    protected AxMvpDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Attaches the device, application, factory and back-to-box reset commands in that order,
    /// before the base class attaches its own commands.
    /// </summary>
    protected override void AttachCommands()
    {
        AttachCommand<DeviceResetCommand>();
        AttachCommand<ApplicationResetCommand>();
        AttachCommand<FactoryResetCommand>();
        AttachCommand<BackToBoxResetCommand>();

        // This call comes last, so the base class's commands are registered after the four resets
        // above. Moving it changes the registration order.
        base.AttachCommands();
    }

    protected override void AttachParameters()
    {
        AttachParameter<DeviceStateParameter>();

        // The Celsius and Fahrenheit readings share sub-index 0 and factor 0.1. They differ only
        // in the variable id each one is read from.
        AttachParameter<DeviceTemperatureLongParameter>()
            .WithVariableId("V_DeviceTemperatureCelsius")
            .WithSubIndex(0)
            .WithFactor(0.1);

        AttachParameter<DeviceTemperatureFahrenheitParameter>()
            .WithVariableId("V_DeviceTemperatureFahrenheit")
            .WithSubIndex(0)
            .WithFactor(0.1);

        // The supply voltage uses the same 0.1 factor as the temperatures. It is bound to its own
        // variable id.
        AttachParameter<ActualPowerSupplyVoltageLongParameter>()
            .WithFactor(0.1)
            .WithVariableId("V_PowerSupplyValueUS");

        // Replaces the state table with explicit raw values. A reported 0 shows Normal, 1 shows
        // Warning and 2 shows Failure. No other raw value is listed here.
        AttachParameter<PowerSupplyStateParameter>()
            .WithOverwritingStates(
            [
                new(0, PowerSupplyStateParameter.States.Normal),
                new(1, PowerSupplyStateParameter.States.Warning),
                new(2, PowerSupplyStateParameter.States.Failure),
            ])
            .WithVariableId("V_PowerSupplyStatusUS");

        // Uses a 1000 ms update interval. Each description pairs a three-byte code with a message
        // and a second text. That text is "-" except on the two measuring-range entries, which
        // read "Check sensor signal".
        AttachParameter<DetailedDeviceStateParameter>()
            .WithUpdateIntervalMs(1000)
            .WithDetailedDeviceStatusDescriptions(
            [
                new([0xE4, 0x18, 0x00], "Production data range contains invalid data", "-"),
                new([0xE4, 0x18, 0x01], "Parameter data range contains invalid data", "-"),
                new([0xE4, 0x18, 0x02], "Lower user-defined warning threshold", "-"),
                new([0xE4, 0x18, 0x03], "Upper user-defined warning threshold", "-"),
                new([0xE4, 0x18, 0x05], "Rated measuring range overflow", "Check sensor signal"),
                new([0xE4, 0x18, 0x06], "Rated measuring range underflow", "Check sensor signal"),
            ]);

        // This flag, like each of the flag parameters below it, declares
        // DetailedDeviceStateParameter as its dependency. That parameter is attached above all of
        // them.
        AttachParameter<IoLinkEventCodeTransmissionParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<LowVoltageParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<OverVoltageParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<LedStatusParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<LowTemperatureParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<OverTemperatureParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<TempLedStatusParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<LowerWarningThreshold>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<UpperWarningThreshold>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<SensorWireBreakParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<NominalMeasuringRangeUnderflowParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();

        AttachParameter<NominalMeasuringRangeOverflowParameter>()
            .WithDependentParameter<DetailedDeviceStateParameter>();
    }

    /// <summary>
    /// Adds a single IoddValidator built with the arguments 1, 0, 0. It is the only validator this
    /// class attaches.
    /// </summary>
    protected override void AttachValidators() => AttachValidator(new IoddValidator(1, 0, 0));
}
