using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output
{
    /// <summary>
    /// Numeric output current read from process-data-in subindex 6.
    /// </summary>
    public class OutputCurrentSignal : NumericSignalDecoratorBase, IOutputCurrentSignal
    {
        public OutputCurrentSignal(NumericSignal numericSignal) : base(numericSignal) { }
        public static IDeviceSignalBuilder GetBuilder()
        {
            // Subindex 6 is shared with the accumulated switch 1 value, so only one of the two
            // fits a given device.
            return new NumericSignalBuilder<OutputCurrentSignal>()
                       .WithId("PI_ProcessDataIn_SubIndex6")
                       .WithTitle("Output current");
        }
    }
}
