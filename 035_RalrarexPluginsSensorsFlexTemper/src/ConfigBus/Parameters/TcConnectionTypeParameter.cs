/*
 * Defines the cold junction compensation mode of a thermocouple input as a long parameter. The
 * States enum lists the choices, and the static builder registers them under the variable id
 * InputConnectionTypeTc. Unlike the sensor type parameters, it does no work on value change.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class TcConnectionTypeParameter : LongParameterDecoratorBase, ITcConnectionTypeParameter
    {
        /// <summary>
        /// Stored values 0 to 3 select these modes; when Fixed is chosen, the fixed CJC temperature
        /// parameter presumably supplies the temperature, though nothing here links the two.
        /// </summary>
        public enum States
        {
            [Description("External 2 - wire")]
            Wire2 = 0,
            [Description("External 3 - wire")]
            Wire3 = 1,
            [Description("Fixed")]
            Fixed = 2,
            [Description("Internal")]
            Internal = 3,
        }

        public TcConnectionTypeParameter(LongParameter parameter) : base(parameter)
        {
        }
        
        /// <summary>
        /// The builder's generic argument makes each built parameter a TcConnectionTypeParameter
        /// wrapping the underlying LongParameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<TcConnectionTypeParameter>()
                .WithVariableId("InputConnectionTypeTc")
                .WithTitle("Cold junction comp.")
                .WithStates<TcConnectionTypeParameter.States>();
        }
    }
}
