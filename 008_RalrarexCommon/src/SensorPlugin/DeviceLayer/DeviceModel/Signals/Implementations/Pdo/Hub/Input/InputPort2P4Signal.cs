using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input
{
  /// <summary>
  ///   Provides an input signal.
  /// </summary>
  public class InputPort2P4Signal : StateSignalDecoratorBase, IInputPort2P4Signal
  {
    /// <summary>
    ///   Instantiates a new instance of the <see cref="InputPort2P4Signal" /> class.
    /// </summary>
    /// <param name="stateSignal">State signal.</param>
    public InputPort2P4Signal(StateSignal stateSignal)
      : base(stateSignal)
    {
    }

    /// <summary>
    ///   Builder method for the input state signal.
    /// </summary>
    /// <returns>Returns an instance of <see cref="IDeviceSignalBuilder"/>.</returns>
    public static IDeviceSignalBuilder GetBuilder()
    {
      // Port 2 pin 4 gets sub-index 2×2+1 = 5, just below its pin 2 partner's 6. Pin 4 channels
      // run CH01 to CH04, one per port. So this title says CH02, and the title and identifier stay
      // a matched pair.
      return new StateSignalBuilder<InputPort2P4Signal>()
        .WithTitle("X2, Pin 4 (CH02)")
        .WithId("PI_ProcessDataIn_SubIndex5");
    }
  }
}
