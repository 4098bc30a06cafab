/*
 * Wraps a FloatParameter as the process maximum temperature and supplies its builder, set through
 * object-initializer properties.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

public class ProcessMaxTemperatureParameter : FloatParameterDecoratorBase, IProcessMaxTemperatureParameter
{
    public ProcessMaxTemperatureParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 5 of V_Process_Temperature pairs with the minimum at sub-index 4; it refreshes
        // every 2000 ms, twice the device temperature interval, and sets no number format.
        return new FloatParameterBuilder<ProcessMaxTemperatureParameter>
        {
            Id = "V_Process_Temperature",
            SubIndex = 5,
            Title = "Process temperature max",
            Unit = Unit.Celsius,
            UpdateIntervalMs = 2000,
        };
    }
}
