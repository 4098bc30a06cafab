/*
 * Defines the minimum on time as a long parameter that wraps a LongParameter. Its builder mirrors
 * the off-time builder and differs only in the variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
  public class MinimumOnTimeParameter : LongParameterDecoratorBase, IMinimumOnTimeParameter
  {
    public MinimumOnTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
      IDeviceParameterBuilder builder = new LongParameterBuilder<MinimumOnTimeParameter>();
      // The limits are 1 and 1000 milliseconds, the same range as the off time.
      builder = builder.WithVariableId("SDL_DID_PARAM_MIN_ON_TIME").WithTitle("Minimum on time").WithUnit(Ralrarex.Common.Utils.Unit.Millisecond).WithMaxLimit(1000).WithMinLimit(1);
      return builder;
    }
  }
}
