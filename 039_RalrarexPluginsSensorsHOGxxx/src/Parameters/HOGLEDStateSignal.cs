/*
 * Wraps a state signal so that a builder can create it with the title "LED state" and its device
 * id; it adds no behaviour of its own.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class HOGLEDStateSignal(StateSignal stateSignal) : StateSignalDecoratorBase(stateSignal), IHOGLEDStateSignal
{
    public static IDeviceSignalBuilder GetBuilder() => new StateSignalBuilder<HOGLEDStateSignal>()
        .WithTitle("LED state")
        .WithId("SDL_DID_PDI_LED_STATE");
}
