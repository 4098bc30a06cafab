using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;

/// <summary>
/// The uncertainty bit of the process data in, in the form of the quality bit; the model gives its
/// id (the Uxxx UF300 sensors: sub-index 5 of their process data in).
/// </summary>
public class UncertaintyBitStateSignal : StateSignalDecoratorBase
{
    public UncertaintyBitStateSignal(StateSignal stateSignal) : base(stateSignal)
    {
    }

    public static IDeviceSignalBuilder GetBuilder()
    {
        return new StateSignalBuilder<UncertaintyBitStateSignal>()
            .WithTitle("Uncertainty");
    }
}
