/*
 * State signal decorator whose builder sets only the title "Temperature unit"; no id is set here.
 */
using Ralrarex.Common.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature
{
    public class TemperatureUnitSignal : StateSignalDecoratorBase, ITemperatureUnitSignal
    {
        public TemperatureUnitSignal(StateSignal signal) : base(signal)
        {
        }

        /// <summary>
        /// Without a WithId call the id stays at the builder's default; a new builder is returned
        /// on each call.
        /// </summary>
        public static IDeviceSignalBuilder GetBuilder()
        {
            return new StateSignalBuilder<TemperatureUnitSignal>()
                .WithTitle("Temperature unit");
        }
    }
}
