using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
  /// <summary>
  /// Device model key and typed access for <see cref="CustomCalibrationCalibratedValuesP3Parameter"/>.
  /// </summary>
  public interface ICustomCalibrationCalibratedValuesP3Parameter : IFloatParameter
  {
  }

  /// <summary>
  /// Defines the <see cref="CustomCalibrationCalibratedValuesP3Parameter" />
  /// </summary>
  public class CustomCalibrationCalibratedValuesP3Parameter : FloatParameterDecoratorBase, ICustomCalibrationCalibratedValuesP3Parameter
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CustomCalibrationCalibratedValuesP3Parameter"/> class.
    /// </summary>
    /// <param name="parameter">The <see cref="FloatParameter"/></param>
    public CustomCalibrationCalibratedValuesP3Parameter(FloatParameter parameter)
      : base(parameter)
    {
    }

    /// <summary>
    /// The GetBuilder
    /// </summary>
    /// <returns>The <see cref="IDeviceParameterBuilder"/></returns>
    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<CustomCalibrationCalibratedValuesP3Parameter>()
      .WithTitle("Calibrated value at point 3")
      .WithVariableId("V_PV1_Custom_Calibration_Calibrated_Values")
      .WithSubIndex(3)
      .WithNumberFormat(NumberFormat.General);
  }
}
