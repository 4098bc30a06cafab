using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc
{
    /// <summary>
    /// The device's configuration error bit, a state of the process data; the device model gives its source (PLPxx: one per unit).
    /// </summary>
    public class ConfigurationErrorStateSignal : StateSignalDecoratorBase, IConfigurationErrorStateSignal
    {
        public ConfigurationErrorStateSignal(StateSignal stateSignal) : base(stateSignal) { }

        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<ConfigurationErrorStateSignal>()
                       .WithTitle("Configuration error");
        }
    }
}
