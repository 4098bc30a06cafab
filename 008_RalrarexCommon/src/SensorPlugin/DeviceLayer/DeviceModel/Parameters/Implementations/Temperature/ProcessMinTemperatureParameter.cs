/*
 * Wraps a FloatParameter as the process minimum temperature and supplies its builder, set through
 * object-initializer properties.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

public class ProcessMinTemperatureParameter : FloatParameterDecoratorBase, IProcessMinTemperatureParameter
{
    public ProcessMinTemperatureParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 4 of V_Process_Temperature pairs with the maximum at sub-index 5; it refreshes
        // every 2000 ms, twice the device temperature interval, and sets no number format.
        return new FloatParameterBuilder<ProcessMinTemperatureParameter>
        {
            Id = "V_Process_Temperature",
            SubIndex = 4,
            Title = "Process temperature min",
            Unit = Unit.Celsius,
            UpdateIntervalMs = 2000,
        };
    }
}
