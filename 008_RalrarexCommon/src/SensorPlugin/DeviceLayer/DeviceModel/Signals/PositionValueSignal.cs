/*
 * Numeric signal decorator whose builder binds it to the process data id
 * "PI_ProcessData_SubIndex2" with the title "Position value".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder
{
    public class PositionValueSignal : NumericSignalDecoratorBase, IPositionValueSignal
    {
        public PositionValueSignal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        /// <summary>
        /// Returns a new builder on each call, so callers can configure it further without
        /// affecting other users.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<PositionValueSignal>()
                .WithId("PI_ProcessData_SubIndex2")
                .WithTitle("Position value");
        }
    }
}
