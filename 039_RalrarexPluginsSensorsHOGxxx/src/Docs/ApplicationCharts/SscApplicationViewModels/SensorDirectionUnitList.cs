using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts.SscApplicationViewModels;

/// <summary>
/// The units of a winch's rope, which the direction panel offers beside the angle units.
/// </summary>
public static class SensorDirectionUnitList
{
    public const Unit WireRopelengthMilliMeter = Unit.Millimeter;
    public const Unit WireRopelengthMilliMeterPerSec = Unit.MillimeterPerSecond;
    public const Unit WireRopelengthInch = Unit.Inch;
    public const Unit WireRopelengthInchPerSec = Unit.InchPerSecond;
}
