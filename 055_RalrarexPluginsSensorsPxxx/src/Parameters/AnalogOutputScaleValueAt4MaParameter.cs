using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
  /// <summary>
  /// Device model key and typed access for <see cref="AnalogOutputScaleValueAt4MaParameter"/>.
  /// </summary>
  public interface IAnalogOutputScaleValueAt4MaParameter : IFloatParameter
  {
  }

  /// <summary>
  /// Defines the <see cref="AnalogOutputScaleValueAt4MaParameter" />
  /// </summary>
  public class AnalogOutputScaleValueAt4MaParameter : FloatParameterDecoratorBase, IAnalogOutputScaleValueAt4MaParameter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AnalogOutputScaleValueAt4MaParameter"/> class.
    /// </summary>
    /// <param name="parameter">The <see cref="IFloatParameter"/></param>
    public AnalogOutputScaleValueAt4MaParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// The GetBuilder
    /// </summary>
    /// <returns>The <see cref="IDeviceParameterBuilder"/></returns>
    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<AnalogOutputScaleValueAt4MaParameter>()
        .WithVariableId(VariableNames.AnalogOutputScale)
        .WithSubIndex(2)
        .WithTitle("value@4mA")
        .WithUnit(Unit.Milliampere)
        .WithNumberFormat(NumberFormat.TwoDecimal);
  }
}
