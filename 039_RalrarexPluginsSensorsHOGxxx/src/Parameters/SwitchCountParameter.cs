/*
 * Describes the number of switches as a plain long device parameter with no behaviour beyond the
 * base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class SwitchCountParameter : LongParameterDecoratorBase, ISwitchCountParameter
{
  public SwitchCountParameter(LongParameter parameter)
    : base(parameter)
  {
  }

  public new static IDeviceParameterBuilder GetBuilder()
  {
    var builder = new LongParameterBuilder<SwitchCountParameter>() as IDeviceParameterBuilder;
    // Only the variable id and the title are set: there is no unit, no limit and no state list, so
    // the value range is whatever the base long parameter allows.
    return builder.WithVariableId("SDL_DID_NO_OF_SWITCHES")
      .WithTitle("SwitchCount");
  }
}
