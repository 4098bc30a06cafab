using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    //--------------------------------------------
    //Clause: 3.1.3.6 Temperature Monitor Settings (only EB100TC input allowed)
    //Index: 4 (0x04)
    public class MinTemperatureSettingsParameter : FloatParameterDecoratorBase, IMinTemperatureSettingsParameter
    {
        /// <summary>
        /// Wraps the float parameter built by GetBuilder so settings code can reach it through
        /// IMinTemperatureSettingsParameter.
        /// </summary>
        public MinTemperatureSettingsParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 4 of V_TemperatureAlarmSettings holds the lower alarm limit, in degrees
            // Celsius like the upper limit at sub-index 3.
            return new FloatParameterBuilder<MinTemperatureSettingsParameter>()
                .WithVariableId("V_TemperatureAlarmSettings")
                .WithSubIndex(4)
                .WithUnit(Unit.Celsius);
        }
    }
}
