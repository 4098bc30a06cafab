/*
 * Bundles the parameter objects that one SSC configuration group works on: three hysteresis
 * widths, a switch mode, two set points, and two long-valued parameters for polarity and counting
 * direction. Every property starts as null! only to quiet nullable analysis. Nothing here checks
 * them, so whoever fills the set must assign each property before a group reads it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Plugins.Sensors.EBxxx.GroupComponents;

public class ParameterSet
{
    public ISscHysteresisWidthParameter SscXHysteresisSp1WidthParameter { get; set; } = null!;

    public ISscHysteresisWidthParameter SscXHysteresisSp2WidthParameter { get; set; } = null!;

    public ISscHysteresisWidthParameter SscXHysteresisWidthParameter { get; set; } = null!;

    public ISscSwitchModeParameter SscXSwitchModeParameter { get; set; } = null!;

    public ISscSetPointParameter SscXSetPoint1Parameter { get; set; } = null!;

    public ISscSetPointParameter SscXSetPoint2Parameter { get; set; } = null!;

    public ILongParameter SscXPolarityParameter { get; set; } = null!;

    public ILongParameter SscXCountingDirectionParameter { get; set; } = null!;
}
