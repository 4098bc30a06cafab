using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input
{
  /// <summary>
  ///   Provides an input signal.
  /// </summary>
  public class InputPort1P4Signal : StateSignalDecoratorBase, IInputPort1P4Signal
  {
    /// <summary>
    ///   Instantiates a new instance of the <see cref="InputPort1P4Signal" /> class.
    /// </summary>
    /// <param name="stateSignal">State signal.</param>
    public InputPort1P4Signal(StateSignal stateSignal)
      : base(stateSignal)
    {
    }

    /// <summary>
    ///   Builder method for the input state signal.
    /// </summary>
    /// <returns>Returns an instance of <see cref="IDeviceSignalBuilder"/>.</returns>
    public static IDeviceSignalBuilder GetBuilder()
    {
      // Pin 4 comes before pin 2 in the sub-index numbering. Port 1 pin 4 therefore gets 2×1+1 =
      // 3, one below pin 2's 4. Swapping the two identifiers would show each pin's state under the
      // other pin's title.
      return new StateSignalBuilder<InputPort1P4Signal>()
        .WithTitle("X1, Pin 4 (CH01)")
        .WithId("PI_ProcessDataIn_SubIndex3");
    }
  }
}
