using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
  /// <summary>
  /// Device model key and typed access for <see cref="AnalogOutputLowerLimitParameter"/>.
  /// </summary>
  public interface IAnalogOutputLowerLimitParameter : ILongParameter
  {
  }

  /// <summary>
  /// Defines the <see cref="AnalogOutputLowerLimitParameter" />
  /// </summary>
  public class AnalogOutputLowerLimitParameter : LongParameterDecoratorBase, IAnalogOutputLowerLimitParameter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AnalogOutputLowerLimitParameter"/> class.
    /// </summary>
    /// <param name="parameter">The <see cref="ILongParameter"/></param>
    public AnalogOutputLowerLimitParameter(ILongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// The GetBuilder
    /// </summary>
    /// <returns>The <see cref="IDeviceParameterBuilder"/></returns>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<AnalogOutputLowerLimitParameter>()
        .WithVariableId(VariableNames.AnalogOutputScale)
        .WithTitle("Lower current limit")
        .WithSubIndex(7)
        .WithUnit(Unit.Milliampere)
        .WithFactor(0.001)
        .WithNumberFormat(NumberFormat.TwoDecimal);
  }
}
