/*
 * Numeric parameter that gathers offset, factor, number format, unit and limiter, plus the
 * parameters that provide offset, unit, factor and range. It adds a read-write double ScaledValue.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface INumericParameter : IDeviceParameter, IHaveNumericParameterProperties, IHaveOffset, IHaveFactor, IHaveNumberFormat, IHaveUnit, IHaveOffsetProvidingParameter, IHaveUnitProvidingParameter, IHaveFactorProvidingParameter, IHaveRangeProvidingParameter, IHaveLimiter
    {
        double ScaledValue { get; set; }
    }
}
