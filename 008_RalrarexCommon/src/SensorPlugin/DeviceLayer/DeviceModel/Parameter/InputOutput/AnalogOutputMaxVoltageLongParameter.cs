/*
 * Exposes sub-index 5 of V_PV_2PointScaler as a long in volts through
 * IAnalogOutputMaxVoltageLongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public class AnalogOutputMaxVoltageLongParameter : LongParameterDecoratorBase, IAnalogOutputMaxVoltageLongParameter
    {
        public AnalogOutputMaxVoltageLongParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This is the same address as AnalogOutputMaxVoltageFloatParameter, but no Title is
            // set here, unlike on the float builder.
            return new LongParameterBuilder<AnalogOutputMaxVoltageLongParameter>
            {
                Id = "V_PV_2PointScaler",
                SubIndex = 5,
                Unit = Unit.Volt
            };
        }
    }
}
