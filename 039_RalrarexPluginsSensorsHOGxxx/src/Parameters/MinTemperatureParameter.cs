/*
 * Defines the device's minimum temperature as a float parameter that wraps a FloatParameter. A
 * static builder sets how the value is identified and displayed. The builder is generic over this
 * class, so the parameter it builds comes out as a MinTemperatureParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
  public class MinTemperatureParameter : FloatParameterDecoratorBase, IMinTemperatureParameter
  {
    public MinTemperatureParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
      IDeviceParameterBuilder builder = new FloatParameterBuilder<MinTemperatureParameter>();
      // The value is shown to two decimals in degrees Celsius. No minimum or maximum limit is set
      // here, unlike the time parameters.
      builder = builder.WithVariableId("SDL_DID_MIN_TEMPERATURE").WithTitle("Min. device temperature").WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.TwoDecimal).WithUnit(Ralrarex.Common.Utils.Unit.Celsius);
      return builder;
    }
  }
}
