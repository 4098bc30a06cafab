/*
 * Numeric signal decorator whose builder binds it to the id "PI_ProcessData_SubIndex1" with the
 * title "Speed value".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder
{
    public class SpeedValueSignal : NumericSignalDecoratorBase,ISpeedValueSignal
    {
        public SpeedValueSignal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        /// <summary>
        /// Each call returns a new builder, so configuring one result does not affect others.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<SpeedValueSignal>()
                .WithId("PI_ProcessData_SubIndex1")
                .WithTitle("Speed value");
        }
    }
}
