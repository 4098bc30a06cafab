using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output
{
    /// <summary>
    /// Boolean state of switch 2 at process-data-in subindex 1.
    /// </summary>
    public class Output2Signal : StateSignalDecoratorBase, IOutput2Signal
    {
        public Output2Signal(StateSignal stateSignal) : base(stateSignal) { }

        /// <summary>
        /// Same id as switch 1, so the two states come from one process-data entry.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder() => new StateSignalBuilder<Output2Signal>()
        {
            Title = "Switch 2 output",
            Id = "PI_ProcessDataIn_SubIndex1"
        };
    }
}
