/*
 * Decorates the long device parameter that holds the sensor's accuracy code. GetBuilder attaches
 * the States enum, so each known code carries a Description attribute.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    public class AccuracyParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
    {
        public enum States
        {
            [System.ComponentModel.Description("0.5% FS")]
            State0 = 0,
            [System.ComponentModel.Description("0.25% FS")]
            State1 = 1,
            [System.ComponentModel.Description("0.1% FS")]
            State2 = 2,
            /// <summary>
            /// The last state uses code 255 rather than 3, so codes 3 to 254 match no state.
            /// </summary>
            [System.ComponentModel.Description("Others")]
            State3 = 255,
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<AccuracyParameter>()
                .WithVariableId("Accuracy code")
                .WithTitle("Nominal accuracy")
                .WithStates<States>();
        }
    }
}
