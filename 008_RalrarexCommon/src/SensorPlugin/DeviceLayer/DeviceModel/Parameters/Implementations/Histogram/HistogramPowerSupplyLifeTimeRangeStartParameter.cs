/*
 * Wraps an already built FloatParameter so that it can be handed out under its own interface type.
 * The static builder ties this class to sub-index 3 of the "V_PowerSupplyVoltageLifetimeHistogram"
 * variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

public class HistogramPowerSupplyLifeTimeRangeStartParameter : FloatParameterDecoratorBase, IHistogramPowerSupplyLifeTimeRangeStartParameter
{
    public HistogramPowerSupplyLifeTimeRangeStartParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// This is static because an instance can only be made from an existing FloatParameter, so the
    /// builder has to be reachable before any instance exists.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The object initializer sets Id and SubIndex directly, and the generic argument names
        // this decorator class.
        return new FloatParameterBuilder<HistogramPowerSupplyLifeTimeRangeStartParameter>
        {
            Id = "V_PowerSupplyVoltageLifetimeHistogram",
            SubIndex = 3
        };
    }
}
