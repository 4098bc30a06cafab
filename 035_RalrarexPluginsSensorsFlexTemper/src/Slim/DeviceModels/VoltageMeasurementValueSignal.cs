/*
 * Declares the measurement value signal as a numeric signal decorator that also implements
 * IMeasurementValueSignal. Apart from its constructor and builder, it adds no members of its own.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public class VoltageMeasurementValueSignal : NumericSignalDecoratorBase, IMeasurementValueSignal
    {
        /// <summary>
        /// The wrapped NumericSignal is handed unchanged to the decorator base, which supplies all
        /// of the signal's behaviour.
        /// </summary>
        public VoltageMeasurementValueSignal(NumericSignal numericSignal) : base(numericSignal)
        {
        }
        /// <summary>
        /// The builder fixes the title and reports the value in millivolts.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<VoltageMeasurementValueSignal>()
                .WithTitle("Measurement value")
                .WithUnit(Unit.Millivolt);
        }
    }
}
