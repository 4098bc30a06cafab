/*
 * Defines the minimum off time as a long parameter that wraps a LongParameter. A static builder
 * sets its variable id, title, millisecond unit and allowed range. Because the builder is generic
 * over this class, each instance it builds is a MinimumOffTimeParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
  public class MinimumOffTimeParameter : LongParameterDecoratorBase, IMinimumOffTimeParameter
  {
    public MinimumOffTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
      IDeviceParameterBuilder builder = new LongParameterBuilder<MinimumOffTimeParameter>();
      // The limits are 1 and 1000 milliseconds, so an off time of zero falls outside the
      // configured range.
      builder = builder.WithVariableId("SDL_DID_PARAM_MIN_OFF_TIME").WithTitle("Minimum off time").WithUnit(Ralrarex.Common.Utils.Unit.Millisecond).WithMaxLimit(1000).WithMinLimit(1);
      return builder;
    }
  }
}
