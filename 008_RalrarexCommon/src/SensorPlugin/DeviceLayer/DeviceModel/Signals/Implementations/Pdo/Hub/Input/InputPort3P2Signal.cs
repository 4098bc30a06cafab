using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input
{
  /// <summary>
  ///   Provides an input signal.
  /// </summary>
  public class InputPort3P2Signal : StateSignalDecoratorBase, IInputPort3P2Signal
  {
    /// <summary>
    ///   Instantiates a new instance of the <see cref="InputPort3P2Signal" /> class.
    /// </summary>
    /// <param name="stateSignal">State signal.</param>
    public InputPort3P2Signal(StateSignal stateSignal)
      : base(stateSignal)
    {
    }

    /// <summary>
    ///   Builder method for the input state signal.
    /// </summary>
    /// <returns>Returns an instance of <see cref="IDeviceSignalBuilder"/>.</returns>
    public static IDeviceSignalBuilder GetBuilder()
    {
      // Port 3 pin 2 gets sub-index 2×3+2 = 8 and channel CH13. Each sub-index from 3 to 10
      // belongs to exactly one of the eight input signals. A duplicate would let two signals read
      // the same process-data entry.
      return new StateSignalBuilder<InputPort3P2Signal>()
        .WithTitle("X3, Pin 2 (CH13)")
        .WithId("PI_ProcessDataIn_SubIndex8");
    }
  }
}
