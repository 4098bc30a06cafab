/*
 * Wraps the device's long zero correction value; the calculated parameter finds it by type to
 * scale and write it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
  public class ZeroCorrectionPressureParameter : LongParameterDecoratorBase
  {
    public ZeroCorrectionPressureParameter(LongParameter parameter) 
      : base(parameter)
    {
    }

    /// <summary>
    /// Binds to device variable "Offset correct" but carries the same title as the calculated
    /// parameter.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
      return new LongParameterBuilder<ZeroCorrectionPressureParameter>()
        .WithVariableId("Offset correct")
        .WithTitle("Zero correction value");
    }
  }
}
