using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;

namespace Ralrarex.Plugins.Sensors.Pxxx.Signals
{
  /// <summary>
  /// Device model key and typed access for <see cref="InvalidUserConfigurationSignal"/>.
  /// </summary>
  public interface IInvalidUserConfigurationSignal : IStateSignal
  {
  }

  /// <summary>
  /// Defines the <see cref="InvalidUserConfigurationSignal" />
  /// </summary>
  public class InvalidUserConfigurationSignal : StateSignalDecoratorBase, IInvalidUserConfigurationSignal
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="InvalidUserConfigurationSignal"/> class.
    /// </summary>
    /// <param name="stateSignal">The <see cref="StateSignal"/></param>
    public InvalidUserConfigurationSignal(StateSignal stateSignal)
      : base(stateSignal)
    {
    }

    /// <summary>
    /// The GetBuilder
    /// </summary>
    /// <returns>The <see cref="IDeviceSignalBuilder"/></returns>
    public static IDeviceSignalBuilder GetBuilder() => new StateSignalBuilder<InvalidUserConfigurationSignal>()
      .WithId(VariableNames.ProcessDataInSubIndex4)
      .WithTitle("Invalid user configuration");
  }
}
