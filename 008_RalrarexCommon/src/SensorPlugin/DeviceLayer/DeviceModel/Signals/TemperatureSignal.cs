/*
 * Numeric signal decorator whose builder sets the title "Temperature" and the id
 * "V_PD_InT_C_SubIndex5" through an object initializer.
 */
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature
{
    public class TemperatureSignal : NumericSignalDecoratorBase, ITemperatureSignal
    {
        public TemperatureSignal(NumericSignal signal) : base(signal)
        {
        }

        /// <summary>
        /// Returns INumericSignalBuilder rather than IDeviceSignalBuilder and sets Title and Id as
        /// properties instead of through the With calls.
        /// </summary>
        public static INumericSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<TemperatureSignal>
            {
                Title = "Temperature",
                Id = "V_PD_InT_C_SubIndex5",
            };
        }
    }
}
