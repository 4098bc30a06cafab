using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input
{
  /// <summary>
  ///   Provides an input signal.
  /// </summary>
  public class InputPort4P2Signal : StateSignalDecoratorBase, IInputPort4P2Signal
  {
    /// <summary>
    ///   Instantiates a new instance of the <see cref="InputPort4P2Signal" /> class.
    /// </summary>
    /// <param name="stateSignal">State signal.</param>
    public InputPort4P2Signal(StateSignal stateSignal)
      : base(stateSignal)
    {
    }

    /// <summary>
    ///   Builder method for the input state signal.
    /// </summary>
    /// <returns>Returns an instance of <see cref="IDeviceSignalBuilder"/>.</returns>
    public static IDeviceSignalBuilder GetBuilder()
    {
      // Port 4 pin 2 gets sub-index 2×4+2 = 10, the highest input sub-index in this set, and
      // channel CH14. Adding a fifth port would by the same rule use sub-indices 11 and 12.
      return new StateSignalBuilder<InputPort4P2Signal>()
        .WithTitle("X4, Pin 2 (CH14)")
        .WithId("PI_ProcessDataIn_SubIndex10");
    }
  }
}
