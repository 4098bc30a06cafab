using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc
{
    /// <summary>
    /// Whether a level probe's rod is immersed, a state of the process data; the device model gives its source (PLPxx: one per unit).
    /// </summary>
    public class ImmersedStateSignal : StateSignalDecoratorBase, IImmersedStateSignal
    {
        public ImmersedStateSignal(StateSignal stateSignal) : base(stateSignal) { }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<ImmersedStateSignal>()
                       .WithTitle("Immersed");
        }
    }
}
