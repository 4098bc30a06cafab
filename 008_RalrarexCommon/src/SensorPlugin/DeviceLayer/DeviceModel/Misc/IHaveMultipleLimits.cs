/*
 * Exposes a replaceable set of numeric limiters, not a single one.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

public interface IHaveMultipleLimits
{
    IEnumerable<NumericLimiter> LimiterList { get; set; }
}
