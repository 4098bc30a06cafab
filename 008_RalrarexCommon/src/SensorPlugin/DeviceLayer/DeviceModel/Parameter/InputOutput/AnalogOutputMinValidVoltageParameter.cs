/*
 * Exposes the float value at sub-index 7 of V_Output_2PointScaler, titled Minimum and measured in
 * volts, through IAnalogOutputMinValidVoltageParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputMinValidVoltageParameter : FloatParameterDecoratorBase,
        IAnalogOutputMinValidVoltageParameter
    {
        public AnalogOutputMinValidVoltageParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // AnalogOutputMaxValidVoltageParameter reads sub-index 9 of this same
            // V_Output_2PointScaler variable. The two keep the same unit and differ only in
            // sub-index and title.
            return new FloatParameterBuilder<AnalogOutputMinValidVoltageParameter>
            {
                Id = "V_Output_2PointScaler",
                SubIndex = 7,
                Title = "Minimum",
                Unit = Unit.Volt
            };
        }
    }
}
