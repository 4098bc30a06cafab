/*
 * Wraps the long device variable "Absolute/Relative" as the pressure type, titled "Pressure type".
 * The builder limits its values to the named states of the nested enum.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class MeasurementTypeParameter : LongParameterDecoratorBase
    {
        public MeasurementTypeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Raw value 1 means Relative and 2 means Absolute. Each Description attribute holds the
        /// label text, and no state is defined for 0.
        /// </summary>
        public enum States
        {
            [Description("Relative")]
            Relative = 1,
            [Description("Absolute")]
            Absolute = 2
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<MeasurementTypeParameter>()
                .WithVariableId("Absolute/Relative")
                .WithTitle("Pressure type")
                .WithStates<States>();
        }
    }
}
