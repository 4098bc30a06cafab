/*
 * Combines a StateSignal and a WritableSignal<bool> through PdoSignalBase<bool>, so one object
 * serves as the disable oscillator signal. A builder presets the title and Id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo
{
    public class DisableOscillatorPdoSignal : PdoSignalBase<bool>, IDisableOscillatorSignal
    {
        /// <summary>
        /// Both parts are handed unchanged to the base; this constructor adds no checks of its own.
        /// </summary>
        public DisableOscillatorPdoSignal(StateSignal stateSignal, WritableSignal<bool> writableSignal) : base(
            stateSignal, writableSignal) { }

        public static IDeviceSignalBuilder GetBuilder()
        {
            // Title is set before Id here, and the chain's result is returned through
            // IDeviceSignalBuilder.
            return new PdoSignalBuilder<DisableOscillatorPdoSignal, bool>().WithTitle("Disable oscillator")
                .WithId("PO_ProcessDataOut_SubIndex2");
        }
    }
}
