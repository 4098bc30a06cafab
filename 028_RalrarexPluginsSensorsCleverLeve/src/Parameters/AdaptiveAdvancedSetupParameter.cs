/*
 * Wraps a boolean device parameter for the adaptive advanced setup option, with an enum naming its
 * two states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
  public class AdaptiveAdvancedSetupParameter : BooleanParameterDecoratorBase
  {
    public AdaptiveAdvancedSetupParameter(BooleanParameter parameter) : base(parameter)
    {
    }


    /// <summary>
    /// Declaration order makes Disable 0 and Enable 1.
    /// </summary>
    public enum AdaptiveAdvancedSetupStates
    {
      Disable,
      Enable,
    }
  }
}
