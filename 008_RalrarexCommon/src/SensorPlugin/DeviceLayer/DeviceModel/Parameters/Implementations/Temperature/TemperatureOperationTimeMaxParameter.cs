/*
 * Wraps a float device parameter titled Maximum and supplies a builder that configures it through
 * an object initializer. The builder sets variable id V_Temperature, sub-index 0x3 and a
 * one-decimal number format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
    public class TemperatureOperationTimeMaxParameter :
        FloatParameterDecoratorBase,
        ITemperatureOperationTimeMaxParameter
    {
        public TemperatureOperationTimeMaxParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() =>
            new FloatParameterBuilder<TemperatureOperationTimeMaxParameter>
                {
                    Id = "V_Temperature",
                    SubIndex = 0x3,
                    UpdateIntervalMs = 2000,
                    Title = "Maximum",
                    NumberFormat = NumberFormat.OneDecimal
                }
                ;
    }
}
