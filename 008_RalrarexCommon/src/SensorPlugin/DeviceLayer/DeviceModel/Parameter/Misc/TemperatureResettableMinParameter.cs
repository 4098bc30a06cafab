/*
 * Exposes sub-index 2 of V_DeviceTemperature as the resettable minimum temperature, shown with one
 * decimal and given a 2000 ms update interval; the class adds nothing to its decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
    public class TemperatureResettableMinParameter : FloatParameterDecoratorBase, ITemperatureResettableMinParameter
    {  
        public TemperatureResettableMinParameter(FloatParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 3 is the maximum, so the two must not share an index.
            return new FloatParameterBuilder<TemperatureResettableMinParameter>
            {
                Id = "V_DeviceTemperature",
                SubIndex = 2,
                UpdateIntervalMs = 2000,
                Title = "Minimum",
                NumberFormat = NumberFormat.OneDecimal
            };
        }
    }
}
