/*
 * Wraps a NumericSignal as the accumulated value of switch 2. A builder presets the Id, integer
 * number format and title, and all signal behavior is forwarded to the wrapped instance.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Accumulated
{
    public class AccumulatedSw2ValueSignal : NumericSignalDecoratorBase, IAccumulatedSw2ValueSignal
    {
        public AccumulatedSw2ValueSignal(NumericSignal numericSignal) : base(numericSignal) { }

        /// <summary>
        /// Returns a fresh builder on every call. WithNumberFormat is the only place this class
        /// asks for integer formatting.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<AccumulatedSw2ValueSignal>()
                       .WithId("PI_ProcessDataIn_SubIndex7")
                       .WithNumberFormat(NumberFormat.Integer)
                       .WithTitle("Accumulated value of switch 2");
        }
    }
}
