/*
 * Decorates a numeric signal as a measurement value signal in milliamperes. It is the signal type
 * the device model attaches for output current, and it adds no behavior beyond the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public class OutputCurrentMeasurementValueSignal : NumericSignalDecoratorBase, IMeasurementValueSignal
    {
        public OutputCurrentMeasurementValueSignal(NumericSignal numericSignal) : base(numericSignal)
        {
        }
        
        /// <summary>
        /// Creates a new builder on each call, preset with the title "Measurement value" and the
        /// milliampere unit.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<OutputCurrentMeasurementValueSignal>()
                .WithTitle("Measurement value")
                .WithUnit(Unit.Milliampere);
        }
    }
}
