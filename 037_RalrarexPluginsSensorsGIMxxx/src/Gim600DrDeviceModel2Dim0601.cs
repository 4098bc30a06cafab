/*
 * Describes a two-axis inclinometer model for the GIM600 DR variant, which starts from a
 * Horizontal orientation. It builds on GIMxxxDeviceModel2DimBase: both attach overrides call the
 * base first and then add signals and parameters, each bound to a device variable by its
 * identifier string. The model also supplies one model addition that handles a filter cutoff
 * frequency variable. Longitudinal and lateral slope are each exposed at 16 and 32 bits, with four
 * settings per axis and width, plus device temperature and error reporting.
 */
using System.Collections.Generic;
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
using Ralrarex.Plugins.Sensors.GIMxxx.DeviceModelAdditions;

namespace Ralrarex.Plugins.Sensors.GIMxxx;

public sealed class Gim600DrDeviceModel2Dim0601 : GIMxxxDeviceModel2DimBase
{
    /// <summary>
    /// The same settings object is returned on every read; unlike the single-axis GIM700 model,
    /// this one starts at Horizontal.
    /// </summary>
    public override IOrientationSettings OrientationSettings { get; } = new AdjustableOrientationSettings(Orientation.Orientation.Horizontal);

    public Gim600DrDeviceModel2Dim0601(Ralrarex.Common.Devices.ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
    }

    /// <summary>
    /// Expression-bodied with a collection expression, so every call builds a new sequence holding
    /// a new addition; the filter cutoff frequency variable is handed to this addition by id rather
    /// than attached as a parameter below.
    /// </summary>
    protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions() => [
        new FilterCutOffFrequencyAddition("2603_Filter cutoff frequency")
    ];

    protected override void AttachSignals()
    {
        // Base signals are attached before the axis signals; dropping this call would lose them.
        base.AttachSignals();
        AttachSignal<SlopeLongitudinal16Signal>().WithId("6010_Slope long16");
        AttachSignal<SlopeLongitudinal32Signal>().WithId("6110_Slope long32");
        // Lateral slope mirrors longitudinal slope: the same 16/32-bit pair, each with its own id.
        AttachSignal<SlopeLateral16Signal>().WithId("6020_Slope lateral16");
        AttachSignal<SlopeLateral32Signal>().WithId("6120_Slope lateral32");
        AttachSignal<DeviceTemperatureSignal>().WithId("6511_Device temperature");
    }

    protected override void AttachParameters()
    {
        base.AttachParameters();
        // The error register, error field and error count are attached first, and the sixteen
        // slope parameters follow.
        AttachParameter<ErrorRegisterParameter>().WithVariableId("1001_Error register");
        AttachParameter<PredefinedErrorFieldParameter>().WithVariableId("1003_Pre-defined error field");
        AttachParameter<NumberOfErrorsParameter>().WithVariableId("1003_00_Number of errors");

        // For each axis (longitudinal, lateral) and width (16, 32) there are four parameters:
        // operating parameter, preset, offset and differential offset, each named after its slope
        // signal.
        AttachParameter<SlopeLongitudinal16OperatingParameterParameter>().WithVariableId("6011_Slope long16 operating parameter");
        AttachParameter<SlopeLongitudinal16PresetParameter>().WithVariableId("6012_Slope long16 preset value");
        AttachParameter<SlopeLongitudinal16OffsetParameter>().WithVariableId("6013_Slope long16 offset");
        AttachParameter<DifferentialSlopeLongitudinal16OffsetParameter>().WithVariableId("6014_Differential slope long16 offset");
        AttachParameter<SlopeLateral16OperatingParameterParameter>().WithVariableId("6021_Slope lateral16 operating parameter");
        AttachParameter<SlopeLateral16PresetParameter>().WithVariableId("6022_Slope lateral16 preset value");
        AttachParameter<SlopeLateral16OffsetParameter>().WithVariableId("6023_Slope lateral16 offset");
        AttachParameter<DifferentialSlopeLateral16OffsetParameter>().WithVariableId("6024_Differential slope lateral16 offset");
        AttachParameter<SlopeLongitudinal32OperatingParameterParameter>().WithVariableId("6111_Slope long32 operating parameter");
        AttachParameter<SlopeLongitudinal32PresetParameter>().WithVariableId("6112_Slope long32 preset value");
        AttachParameter<SlopeLongitudinal32OffsetParameter>().WithVariableId("6113_Slope long32 offset");
        AttachParameter<DifferentialSlopeLongitudinal32OffsetParameter>().WithVariableId("6114_Differential slope long32 offset");
        AttachParameter<SlopeLateral32OperatingParameterParameter>().WithVariableId("6121_Slope lateral32 operating parameter");
        AttachParameter<SlopeLateral32PresetParameter>().WithVariableId("6122_Slope lateral32 preset value");
        AttachParameter<SlopeLateral32OffsetParameter>().WithVariableId("6123_Slope lateral32 offset");
        AttachParameter<DifferentialSlopeLateral32OffsetParameter>().WithVariableId("6124_Differential slope lateral32 offset");
    }
}
