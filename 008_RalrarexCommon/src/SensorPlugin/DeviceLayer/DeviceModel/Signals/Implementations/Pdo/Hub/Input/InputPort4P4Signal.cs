using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input
{
  /// <summary>
  ///   Provides an input signal.
  /// </summary>
  public class InputPort4P4Signal : StateSignalDecoratorBase, IInputPort4P4Signal
  {
    /// <summary>
    ///   Instantiates a new instance of the <see cref="InputPort4P4Signal" /> class.
    /// </summary>
    /// <param name="stateSignal">State signal.</param>
    public InputPort4P4Signal(StateSignal stateSignal)
      : base(stateSignal)
    {
    }

    /// <summary>
    ///   Builder method for the input state signal.
    /// </summary>
    /// <returns>Returns an instance of <see cref="IDeviceSignalBuilder"/>.</returns>
    public static IDeviceSignalBuilder GetBuilder()
    {
      // Port 4 pin 4 gets sub-index 2×4+1 = 9 and channel CH04. The generic argument must name
      // this class itself, so that the builder creates this decorator rather than another port's
      // signal for the same process-data identifier.
      return new StateSignalBuilder<InputPort4P4Signal>()
        .WithTitle("X4, Pin 4 (CH04)")
        .WithId("PI_ProcessDataIn_SubIndex9");
    }
  }
}
