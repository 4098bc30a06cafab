using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input
{
  /// <summary>
  ///   Provides an input signal.
  /// </summary>
  public class InputPort3P4Signal : StateSignalDecoratorBase, IInputPort3P4Signal
  {
    /// <summary>
    ///   Instantiates a new instance of the <see cref="InputPort3P4Signal" /> class.
    /// </summary>
    /// <param name="stateSignal">State signal.</param>
    public InputPort3P4Signal(StateSignal stateSignal)
      : base(stateSignal)
    {
    }

    /// <summary>
    ///   Builder method for the input state signal.
    /// </summary>
    /// <returns>Returns an instance of <see cref="IDeviceSignalBuilder"/>.</returns>
    public static IDeviceSignalBuilder GetBuilder()
    {
      // Port 3 pin 4 gets sub-index 2×3+1 = 7 and channel CH03. Pin 4 always takes the odd
      // sub-index and pin 2 the even one. Keep that rule when adding ports, so the numbering stays
      // dense and free of collisions.
      return new StateSignalBuilder<InputPort3P4Signal>()
        .WithTitle("X3, Pin 4 (CH03)")
        .WithId("PI_ProcessDataIn_SubIndex7");
    }
  }
}
