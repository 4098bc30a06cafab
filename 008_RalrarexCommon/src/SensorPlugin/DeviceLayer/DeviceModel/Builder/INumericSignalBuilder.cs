/*
 * Adds to the signal builder an interval in milliseconds and a Func<double, double> hook named for
 * mapping out-of-range values to NaN.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
public interface INumericSignalBuilder : IDeviceSignalBuilder, IHaveTitle, IHaveUnit, IHaveNumberFormat, IHaveFactor
{
    double IntervalMs { get; set; }

    Func<double, double> SetNaNIfOutOfRangeFunc { get; set; }
}
}
