/*
 * Describes Timer 2 the same way as Timer 1, but bound to V_Timer2Value. The value is shown in
 * milliseconds to one decimal.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter
{
    public class Timer2Parameter : LongParameterDecoratorBase, ITimerParameter
    {
        /// <summary>
        /// The wrapped LongParameter supplies the value handling, and this class only adds the
        /// timer key type.
        /// </summary>
        public Timer2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder() =>
                    new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<Timer2Parameter>()
            .WithVariableId("V_Timer2Value")
                    .WithUnit(Unit.Millisecond)
                    .WithTitle("Timer 2")
                    .WithNumberFormat(NumberFormat.OneDecimal)
                    .WithFactor(0.001f)
                ;
    }
}
