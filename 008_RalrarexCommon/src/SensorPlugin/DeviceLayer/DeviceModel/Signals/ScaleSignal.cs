/*
 * Numeric signal decorator whose builder binds it to "PI_ProcessDataIn_SubIndex2" and sets the
 * title "Transmitter".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement
{
    public class ScaleSignal : NumericSignalDecoratorBase, IScaleSignal
    {
        public ScaleSignal(NumericSignal numericSignal) : base(numericSignal)
        {
        }

        /// <summary>
        /// Returns a new builder on each call; the title text is the same one TransmitterPdoSignal
        /// uses.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new NumericSignalBuilder<ScaleSignal>()
                .WithId("PI_ProcessDataIn_SubIndex2")
                .WithTitle("Transmitter");
        }
    }
}
