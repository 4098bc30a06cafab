/*
 * Describes Timer 1 as a long parameter read from V_Timer1Value and presented in milliseconds with
 * one decimal place.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter
{
    public class Timer1Parameter : LongParameterDecoratorBase, ITimerParameter
    {
        /// <summary>
        /// All behaviour comes from the decorator base that wraps the built LongParameter.
        /// </summary>
        public Timer1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder() =>
                    new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<Timer1Parameter>()
            .WithVariableId("V_Timer1Value")
                    .WithUnit(Unit.Millisecond)
                    .WithTitle("Timer 1")
                    .WithNumberFormat(NumberFormat.OneDecimal)
                    .WithFactor(0.001f)
                ;
    }
}
