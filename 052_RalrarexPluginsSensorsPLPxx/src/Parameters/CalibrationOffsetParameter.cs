/*
 * Defines the calibration offset as a float parameter decorator. Its builder addresses variable
 * V_PV3_Custom_Calibration_Value at subindex 1 and titles it "Offset".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="CalibrationOffsetParameter"/>.
    /// </summary>
    public interface ICalibrationOffsetParameter : IFloatParameter
    {
    }

    public class CalibrationOffsetParameter : FloatParameterDecoratorBase, ICalibrationOffsetParameter
    {
        public CalibrationOffsetParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The limits given to the builder are -30000 and 30000, so the offset range is
            // symmetric about zero, and no unit or factor is set.
            return new FloatParameterBuilder<CalibrationOffsetParameter>()
                .WithVariableId("V_PV3_Custom_Calibration_Value")
                .WithSubIndex(1)
                .WithMinLimit(-30000)
                .WithMaxLimit(30000)
                .WithTitle("Offset");
        }
    }
}
