/*
 * Exposes sub-index 3 of V_PV_2PointScaler as a float in volts, titled Min. Voltage, through
 * IAnalogOutputMinVoltageFloatParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputMinVoltageFloatParameter : FloatParameterDecoratorBase, IAnalogOutputMinVoltageFloatParameter
    {
        public AnalogOutputMinVoltageFloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // It mirrors AnalogOutputMaxVoltageFloatParameter, which reads sub-index 5. Sub-index
            // 2 of the same variable holds the min process value as a long.
            return new FloatParameterBuilder<AnalogOutputMinVoltageFloatParameter>
            {
                Id = "V_PV_2PointScaler",
                SubIndex = 3,
                Title = "Min. Voltage",
                Unit = Unit.Volt
            };
        }
    }
}
