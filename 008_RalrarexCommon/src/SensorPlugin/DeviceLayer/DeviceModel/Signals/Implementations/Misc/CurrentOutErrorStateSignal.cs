using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc
{
    /// <summary>
    /// The error bit of the current output, a state of the process data; the device model gives its source (PLPxx: one per unit).
    /// </summary>
    public class CurrentOutErrorStateSignal : StateSignalDecoratorBase, ICurrentOutErrorStateSignal
    {
        public CurrentOutErrorStateSignal(StateSignal stateSignal) : base(stateSignal) { }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<CurrentOutErrorStateSignal>()
                       .WithTitle("Current out error");
        }
    }
}
