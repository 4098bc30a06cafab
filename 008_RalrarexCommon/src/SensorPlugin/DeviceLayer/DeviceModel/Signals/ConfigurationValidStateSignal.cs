/*
 * Decorates a StateSignal as the configuration valid signal. All state behavior is forwarded to
 * the wrapped instance, and a builder presets the Id and title used to create it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc
{
    public class ConfigurationValidStateSignal : StateSignalDecoratorBase, IConfigurationValidStateSignal
    {
        public ConfigurationValidStateSignal(StateSignal stateSignal) : base(stateSignal) { }

        /// <summary>
        /// Builds a new preset builder on each call; this class keeps no static state.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<ConfigurationValidStateSignal>()
                       .WithId("PI_ProcessDataIn_SubIndex3")
                       .WithTitle("Configuration valid");
        }
    }
}
