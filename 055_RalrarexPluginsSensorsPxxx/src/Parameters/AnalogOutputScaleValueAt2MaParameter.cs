using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
  /// <summary>
  /// Device model key and typed access for <see cref="AnalogOutputScaleValueAt2MaParameter"/>.
  /// </summary>
  public interface IAnalogOutputScaleValueAt2MaParameter : IFloatParameter
  {
  }

  /// <summary>
  /// Defines the <see cref="AnalogOutputScaleValueAt2MaParameter" />
  /// </summary>
  public class AnalogOutputScaleValueAt2MaParameter : FloatParameterDecoratorBase, IAnalogOutputScaleValueAt2MaParameter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AnalogOutputScaleValueAt2MaParameter"/> class.
    /// </summary>
    /// <param name="parameter">The <see cref="IFloatParameter"/></param>
    public AnalogOutputScaleValueAt2MaParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// The GetBuilder
    /// </summary>
    /// <returns>The <see cref="IDeviceParameterBuilder"/></returns>
    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<AnalogOutputScaleValueAt2MaParameter>()
        .WithVariableId(VariableNames.AnalogOutputScale)
        .WithSubIndex(4)
        .WithTitle("value@2mA")
        .WithUnit(Unit.Milliampere)
        .WithNumberFormat(NumberFormat.TwoDecimal);
  }
}
