/*
 * Describes a single-axis inclinometer model for the GIM700 variant. It declares the measured
 * signals and configurable parameters the device exposes, and binds most of them to a device
 * variable through an identifier string. The class extends GIMxxxDeviceModel1DimBase and only adds
 * entries on top of what the base attaches, because both overrides call the base implementation
 * before their own attach calls. Signals cover longitudinal slope at two widths and the device
 * temperature. Parameters cover error reporting, acceleration, rotation and process-data filters,
 * and the slope settings for each width.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Inclinometer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;
using Ralrarex.Plugins.Sensors.GIMxxx.Orientation;

namespace Ralrarex.Plugins.Sensors.GIMxxx;

public sealed class GIM700DeviceModel1Dim0060 : GIMxxxDeviceModel1DimBase
{
    /// <summary>
    /// Getter-only auto-property, so one settings object is created with the instance and the same
    /// object is returned on every read; it starts at Unknown rather than at a fixed orientation.
    /// </summary>
    public override IOrientationSettings OrientationSettings { get; } = new AdjustableOrientationSettings(Orientation.Orientation.Unknown);

    public GIM700DeviceModel1Dim0060(Ralrarex.Common.Devices.ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    protected override void AttachSignals()
    {
        // Runs first so the base's signals are attached before the ones below; removing it would
        // drop whatever the base attaches.
        base.AttachSignals();
        // Each identifier string is passed exactly as written and names the variable the signal
        // reads; 16-bit and 32-bit slope are exposed side by side as separate signals.
        AttachSignal<SlopeLongitudinal16Signal>().WithId("6010_Slope long16");
        AttachSignal<SlopeLongitudinal32Signal>().WithId("6110_Slope long32");
        AttachSignal<DeviceTemperatureSignal>().WithId("6511_Device temperature");
    }

    protected override void AttachParameters()
    {
        base.AttachParameters();
        AttachParameter<PredefinedErrorFieldParameter>().WithVariableId("1003_Pre-defined error field");
        AttachParameter<NumberOfErrorsParameter>().WithVariableId("1003_00_Number of errors");
        AttachParameter<ErrorRegisterParameter>().WithVariableId("1001_Error register");
        // Unlike the cutoff parameters, the type and order parameters of the acceleration and
        // rotation filters get no WithVariableId call, so they keep whatever binding the builder
        // gives them by default.
        AttachParameter<AccelerationFilterTypeParameter>();
        AttachParameter<AccelerationFilterOrderParameter>();
        AttachParameter<AccelerationFilterUpperCutOffFrequencyParameter>().WithVariableId("2107_03_Filter cutoff");
        AttachParameter<RotationFilterTypeParameter>();
        AttachParameter<RotationFilterOrderParameter>();
        AttachParameter<RotationFilterUpperCutOffFrequencyParameter>().WithVariableId("2108_03_Filter cutoff high");
        AttachParameter<RotationFilterLowerCutOffFrequencyParameter>().WithVariableId("2108_04_Filter cutoff low");
        AttachParameter<ProcessDataFilterTypeParameter>().WithVariableId("2109_01_Filter type");
        AttachParameter<ProcessDataFilterOrderParameter>().WithVariableId("2109_02_Filter order");
        AttachParameter<ProcessDataFilterUpperCutOffFrequencyParameter>().WithVariableId("2109_03_Filter cutoff");
        // Each slope width gets four parameters (operating parameter, preset, offset and
        // differential offset), each named after its matching slope signal.
        AttachParameter<SlopeLongitudinal16OperatingParameterParameter>().WithVariableId("6011_Slope long16 operating parameter");
        AttachParameter<SlopeLongitudinal16PresetParameter>().WithVariableId("6012_Slope long16 preset value");
        AttachParameter<SlopeLongitudinal16OffsetParameter>().WithVariableId("6013_Slope long16 offset");
        AttachParameter<DifferentialSlopeLongitudinal16OffsetParameter>().WithVariableId("6014_Differential slope long16 offset");
        AttachParameter<SlopeLongitudinal32OperatingParameterParameter>().WithVariableId("6111_Slope long32 operating parameter");
        AttachParameter<SlopeLongitudinal32PresetParameter>().WithVariableId("6112_Slope long32 preset value");
        AttachParameter<SlopeLongitudinal32OffsetParameter>().WithVariableId("6113_Slope long32 offset");
        AttachParameter<DifferentialSlopeLongitudinal32OffsetParameter>().WithVariableId("6114_Differential slope long32 offset");
    }
}
