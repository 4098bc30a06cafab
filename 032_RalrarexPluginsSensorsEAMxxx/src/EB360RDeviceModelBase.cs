/*
 * Builds the EB360R encoder model on top of EncoderDeviceModelBase. It adds one electronic-gear
 * addition and further signals and parameters. Both attach overrides call the base version first,
 * so the base entries are registered before these. Many parameters are bound to a named variable
 * id, and some name dependent or source parameters from the same method.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Plugins.Sensors.EAMxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.EAMxxx;
public abstract class EB360RDeviceModelBase : EncoderDeviceModelBase
{
    protected EB360RDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) :
        base(sensor, variableSyncManager, deviceCommandFactory, builderContainer) { }

    /// <summary>
    /// Returns exactly one addition: an ElectronicGearAddition bound to the "2001_Electronic Gear"
    /// variable, with slope 1.0 and offset 0.0.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() => new IDeviceModelAddition[]
    {
        new ElectronicGearAddition(valueSlope: 1.0, valueOffset: 0.0, variableId: "2001_Electronic Gear")
    };

    protected override void AttachSignals()
    {
        // Runs first, so the base position signal is already registered. The PositionValueSignal
        // attached next is a second one with id "6004_Position Value", not the base's
        // "6004_Position Value Encoder".
        base.AttachSignals();
        AttachSignal<RpmSpeedValueSignal>()
            .WithId("2118_Speed (rpm)");
        AttachSignal<PositionValueSignal>()
            .WithId("6004_Position Value");
        // Attached without an id, unlike the signals around it.
        AttachSignal<PositionValueChannelSignal>();
        AttachSignal<SpeedValueSignal>()
            .WithId("6030_01_Speed Value");
    }

    protected override void AttachParameters()
    {
        // The base has already attached Position, OperatingParameters, ErrorRegister,
        // PredefinedErrorField and NumberOfErrors without variable ids. This method attaches each
        // of them again, this time with one.
        base.AttachParameters();
        AttachParameter<PositionParameter>()
            .WithVariableId("6004_Position Value");
        AttachParameter<OffsetParameter>()
            .WithVariableId("6509_Offset Value");
        
        AttachParameter<PresetParameter>()
            .WithVariableId("6003_Preset Value")
            .WithDependentParameter<OffsetParameter>();

        AttachParameter<ErrorRegisterParameter>()
            .WithVariableId("1001_Error Register");

        // SingleTurnResolutionParameter is named as a dependent here and in the next statement,
        // but it is only attached further down, so a dependent can be named before it is attached.
        AttachParameter<MeasuringUnitsPerRevolutionParameter>()
            .WithVariableId("6001_Measuring Units Per Revolution")
            .WithDependentParameter<SingleTurnResolutionParameter>();

        AttachParameter<OperatingParametersParameter>()
            .WithVariableId("6000_Operating Parameters")
            .WithDependentParameter<SingleTurnResolutionParameter>();

        AttachParameter<OperatingStatusParameter>()
            .WithVariableId("6500_Operating Status");

        AttachParameter<PredefinedErrorFieldParameter>()
            .WithVariableId("1003_Predefined Error Field");
        AttachParameter<NumberOfErrorsParameter>()
            .WithVariableId("1003_00_Number of Errors");

        // These six are attached with no variable id.
        AttachParameter<TotalMeasuringRangeParameter>();
        AttachParameter<EncoderAlarmsParameter>();
        AttachParameter<EncoderSupportedAlarmsParameter>();
        AttachParameter<EncoderWarningsParameter>();
        AttachParameter<EncoderSupportedWarningsParameter>();
        AttachParameter<SingleTurnResolutionParameter>();
        // Its sources are named by interface type. They correspond to the OperatingParameters and
        // MeasuringUnitsPerRevolution parameters attached above with variable ids.
        AttachParameter<CalculatedActiveUnitsPerRevolutionParameter>()
            .WithSourceParameter<IOperatingParametersParameter>()
            .WithSourceParameter<IMeasuringUnitsPerRevolutionParameter>();
    }
}
