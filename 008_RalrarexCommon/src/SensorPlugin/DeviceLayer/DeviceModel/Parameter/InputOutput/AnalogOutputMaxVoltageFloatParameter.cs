/*
 * Exposes sub-index 5 of V_PV_2PointScaler as a float in volts, titled Max. Voltage, through
 * IAnalogOutputMaxVoltageFloatParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputMaxVoltageFloatParameter : FloatParameterDecoratorBase, IAnalogOutputMaxVoltageFloatParameter
    {
        public AnalogOutputMaxVoltageFloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // AnalogOutputMaxVoltageLongParameter addresses this same variable and sub-index but
            // reads it as a long with no title. Changing the address here does not move that one.
            return new FloatParameterBuilder<AnalogOutputMaxVoltageFloatParameter>
            {
                Id = "V_PV_2PointScaler",
                SubIndex = 5,
                Title = "Max. Voltage",
                Unit = Unit.Volt
            };
        }
    }
}
