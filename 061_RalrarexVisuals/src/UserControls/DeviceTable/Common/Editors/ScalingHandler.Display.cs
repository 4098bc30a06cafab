using System;
using System.Globalization;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public partial class ScalingHandler
{
    /// <summary>
    /// Scales a raw value of any numeric type: ulong, long and float by their own rules (the
    /// bounds of their type), any other number read as a double.
    /// </summary>
    private static double ScaleForDisplay<T>(T unscaled, decimal gradient, decimal offset)
    {
        return unscaled switch
        {
            ulong ulongValue => ScaleULong(ulongValue, gradient, offset),
            long longValue => ScaleLong(longValue, gradient, offset),
            float floatValue => ScaleFloat(floatValue, gradient, offset),
            _ => Convert.ToDouble(unscaled, CultureInfo.InvariantCulture) * (double)gradient + (double)offset
        };
    }
}
