using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo.Hub.Input
{
  /// <summary>
  ///   Provides an input signal.
  /// </summary>
  public class InputPort1P2Signal : StateSignalDecoratorBase, IInputPort1P2Signal
  {
    /// <summary>
    ///   Instantiates a new instance of the <see cref="InputPort1P2Signal" /> class.
    /// </summary>
    /// <param name="stateSignal">State signal.</param>
    public InputPort1P2Signal(StateSignal stateSignal)
      : base(stateSignal)
    {
    }

    /// <summary>
    ///   Builder method for the input state signal.
    /// </summary>
    /// <returns>Returns an instance of <see cref="IDeviceSignalBuilder"/>.</returns>
    public static IDeviceSignalBuilder GetBuilder()
    {
      // The identifier binds this signal to a process-data entry, so it has to stay paired with
      // the title. On port n, pin 4 takes sub-index 2n+1 and pin 2 takes 2n+2. For port 1 that
      // gives 3 and 4, so pin 2 gets 4.
      return new StateSignalBuilder<InputPort1P2Signal>()
        .WithTitle("X1, Pin 2 (CH11)")
        .WithId("PI_ProcessDataIn_SubIndex4");
    }
  }
}
