/*
 * Wraps a long device parameter as the counter reading and builds its description. It reads one
 * entry of the measurement values variable, refreshes once a second and has no unit.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.OTxxx.Parameter
{
    public class CounterValueParameter : LongParameterDecoratorBase, ICounterValueParameter
    {
        public CounterValueParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns parameter builder for this parameter type
        /// </summary>
        /// <returns>Paramter builder</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new LongParameterBuilder<CounterValueParameter>();
            builder.Id = "V_MeasurementValues";
            // Selects which entry of the multi-entry variable holds the counter; a different index
            // would read another measurement.
            builder.SubIndex = 11;
            // Polled every 1000 ms, so the shown count can lag the device by up to a second.
            builder.UpdateIntervalMs = 1000;

            builder.Title = "Counter";

            // A bare count, so no unit is attached.
            builder.Unit = Unit.None;

            return builder;
        }
    }
}
