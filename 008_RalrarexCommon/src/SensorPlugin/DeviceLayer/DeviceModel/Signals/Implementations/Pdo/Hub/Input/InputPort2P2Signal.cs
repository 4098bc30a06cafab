using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input
{
  /// <summary>
  ///   Provides an input signal.
  /// </summary>
  public class InputPort2P2Signal : StateSignalDecoratorBase, IInputPort2P2Signal
  {
    /// <summary>
    ///   Instantiates a new instance of the <see cref="InputPort2P2Signal" /> class.
    /// </summary>
    /// <param name="stateSignal">State signal.</param>
    public InputPort2P2Signal(StateSignal stateSignal)
      : base(stateSignal)
    {
    }

    /// <summary>
    ///   Builder method for the input state signal.
    /// </summary>
    /// <returns>Returns an instance of <see cref="IDeviceSignalBuilder"/>.</returns>
    public static IDeviceSignalBuilder GetBuilder()
    {
      // Port 2 pin 2 gets sub-index 2×2+2 = 6. Its title carries channel CH12, because pin 2
      // channels run CH11 to CH14 across ports X1 to X4. The title and the identifier must change
      // together if the port mapping changes.
      return new StateSignalBuilder<InputPort2P2Signal>()
        .WithTitle("X2, Pin 2 (CH12)")
        .WithId("PI_ProcessDataIn_SubIndex6");
    }
  }
}
