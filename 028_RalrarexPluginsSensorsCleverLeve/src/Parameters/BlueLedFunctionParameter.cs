/*
 * Declares the blue LED function parameter, a long value that inherits its LED function behaviour
 * from LedFunctionParameterBase and is exposed through IBlueLedFunctionParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters
{
  public class BlueLedFunctionParameter : LedFunctionParameterBase, IBlueLedFunctionParameter
    {
        public BlueLedFunctionParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The builder binds the parameter to the variable "BlueLedState" and uses the States
        /// enumeration as its selectable values.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<BlueLedFunctionParameter>()
                .WithTitle("Blue LED")
                .WithVariableId("BlueLedState")
                .WithStates<States>();
    }
}
