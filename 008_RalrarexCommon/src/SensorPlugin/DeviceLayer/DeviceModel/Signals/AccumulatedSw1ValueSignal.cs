/*
 * Wraps a NumericSignal as the accumulated value of switch 1. A builder supplies the Id, integer
 * number format and title. Every other signal member is forwarded to the wrapped instance by
 * NumericSignalDecoratorBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Accumulated
{
    public class AccumulatedSw1ValueSignal : NumericSignalDecoratorBase, IAccumulatedSw1ValueSignal
    {
        public AccumulatedSw1ValueSignal(NumericSignal numericSignal) : base(numericSignal) { }

        /// <summary>
        /// Each call returns a new builder, so configuring one caller's builder never affects
        /// another's.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<AccumulatedSw1ValueSignal>()
                       .WithId("PI_ProcessDataIn_SubIndex6")
                       .WithNumberFormat(NumberFormat.Integer)
                       .WithTitle("Accumulated value of switch 1");
        }
    }
}
