/*
 * Decorates a long-valued fail-safe behavior parameter titled Pin 4 (CH00). Its builder binds it
 * to variable V_FailSafeBehavior at subindex 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output
{
    public class OutputFailsafeBehaviorParameter1 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter1
    {
        public OutputFailsafeBehaviorParameter1(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The builder's type argument makes it produce this decorator around the resulting
        /// LongParameter. The parameter's allowed states come from the type States.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<OutputFailsafeBehaviorParameter1>()
                .WithVariableId("V_FailSafeBehavior")
                .WithSubIndex(1)
                .WithStates<States>()
                .WithTitle("Pin 4 (CH00)");
        }
    }
}
