using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output
{
    /// <summary>
    /// Boolean state of switch 1 at process-data-in subindex 1.
    /// </summary>
    public class Output1Signal : StateSignalDecoratorBase, IOutput1Signal
    {
        public Output1Signal(StateSignal stateSignal) : base(stateSignal) { }

        /// <summary>
        /// Same id as switch 2, so the two states come from one process-data entry.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder() => new StateSignalBuilder<Output1Signal>()
        {
            Title = "Switch 1 output",
            Id = "PI_ProcessDataIn_SubIndex1"
        };
    }
}
