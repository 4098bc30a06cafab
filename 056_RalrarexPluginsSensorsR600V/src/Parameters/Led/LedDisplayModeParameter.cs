/*
 * Describes the LED display mode setting as a long-valued device parameter whose value is one of
 * three named states.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Led
{
    public class LedDisplayModeParameter : LongParameterDecoratorBase
    {
        public LedDisplayModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The builder is typed on this class and binds the parameter to its device variable ID
        /// string, then attaches States as the list of choices.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<LedDisplayModeParameter>()
                .WithVariableId("LED Display mode")
                .WithTitle("LED display mode")
                .WithStates<States>();

        /// <summary>
        /// The numbers 0, 1 and 2 are the values the parameter holds, and each Description text is
        /// the label for that value.
        /// </summary>
        public enum States { [Description("Normal")] Normal = 0, [Description("Dark")] Dark = 1, [Description("Errors only")] ErrorsOnly = 2 }
    }
}
