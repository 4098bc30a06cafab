/*
 * Wraps a long-valued device parameter holding the algorithm's detection mode and supplies the
 * builder that registers it under a fixed variable id and title.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;

public class DetectionModeParameter : LongParameterDecoratorBase
{
    public DetectionModeParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Hides the base builder with one typed to this class; the chain sets only the variable id and
    /// the title, with no unit, factor or number format.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<DetectionModeParameter>()
            .WithVariableId("ALGO Detection mode")
            .WithTitle("Detection mode");
    }

    /// <summary>
    /// Every member has an explicit value from 0 to 5, so a stored 2 reads as GroundCrop even if
    /// the members are reordered.
    /// </summary>
    public enum States
    {
        [Description("Algorithm for hard, strong targets. (reflectors) ")]
        HardStrongTargets = 0,

        [Description("Algorithm for weak targets (crop, ground etc. )")]
        WeakTargets = 1,

        [Description("Ground crop")]
        GroundCrop = 2,

        [Description("Calibration")]
        Calibration = 3,

        [Description("Fill level")]
        FillLevel = 4,

        [Description("Close gravel")]
        CloseGravel = 5
    }
}
