/*
 * Exposes the float value at sub-index 9 of V_Output_2PointScaler, titled Maximum and measured in
 * volts, through IAnalogOutputMaxValidVoltageParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputMaxValidVoltageParameter : FloatParameterDecoratorBase,
        IAnalogOutputMaxValidVoltageParameter
    {
        public AnalogOutputMaxValidVoltageParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This uses V_Output_2PointScaler, not V_PV_2PointScaler. Its counterpart
            // AnalogOutputMinValidVoltageParameter reads sub-index 7 of the same variable.
            return new FloatParameterBuilder<AnalogOutputMaxValidVoltageParameter>
            {
                Id = "V_Output_2PointScaler",
                SubIndex = 9,
                Title = "Maximum",
                Unit = Unit.Volt
            };
        }
    }
}
