using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
  /// <summary>
  /// Device model key and typed access for <see cref="AnalogOutputUpperLimitParameter"/>.
  /// </summary>
  public interface IAnalogOutputUpperLimitParameter : ILongParameter
  {
  }

  /// <summary>
  /// Defines the <see cref="AnalogOutputUpperLimitParameter" />
  /// </summary>
  public class AnalogOutputUpperLimitParameter : LongParameterDecoratorBase, IAnalogOutputUpperLimitParameter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AnalogOutputUpperLimitParameter"/> class.
    /// </summary>
    /// <param name="parameter">The <see cref="ILongParameter"/></param>
    public AnalogOutputUpperLimitParameter(ILongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// The GetBuilder
    /// </summary>
    /// <returns>The <see cref="IDeviceParameterBuilder"/></returns>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<AnalogOutputUpperLimitParameter>()
        .WithVariableId(VariableNames.AnalogOutputScale)
        .WithTitle("Upper current limit")
        .WithSubIndex(9)
        .WithUnit(Unit.Milliampere)
        .WithFactor(0.001)
        .WithNumberFormat(NumberFormat.TwoDecimal);
  }
}
