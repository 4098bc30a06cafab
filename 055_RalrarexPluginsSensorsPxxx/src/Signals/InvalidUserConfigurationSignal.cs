using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Pxxx.Signals
{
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
