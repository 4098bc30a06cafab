/*
 * Wraps a numeric signal as a measurement value signal in ohms. The class adds no behavior beyond
 * the decorator base; its builder supplies the title and unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public class OhmMeasurementValueSignal : NumericSignalDecoratorBase, IMeasurementValueSignal
    {
        public OhmMeasurementValueSignal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        /// <summary>
        /// Creates a new builder on each call, preset with the title "Measurement value" and the
        /// ohm unit.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<OhmMeasurementValueSignal>()
                .WithTitle("Measurement value")
                .WithUnit(Unit.Ohm);
        }
    }
}
