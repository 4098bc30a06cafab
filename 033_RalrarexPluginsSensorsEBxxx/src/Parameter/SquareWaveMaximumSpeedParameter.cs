/*
 * Wraps a long device parameter as the square wave output's maximum speed. GetBuilder places it at
 * sub-index 5 of variable V_SquarewaveOutput. That is the same variable whose sub-indices 1 and 2
 * hold the circuit and current parameters, so the three settings share one device variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    public class SquareWaveMaximumSpeedParameter : LongParameterDecoratorBase, ISquareWaveMaximumSpeedParameter
    {
        public SquareWaveMaximumSpeedParameter(LongParameter parameter)
            : base((ILongParameter) parameter)
        {
        }

        /// <summary>
        /// No states are set here, unlike circuit and current, so the value is kept as a plain
        /// number.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SquareWaveMaximumSpeedParameter>()
                .WithTitle("Maximum speed")
                .WithVariableId("V_SquarewaveOutput")
                .WithSubIndex(5);
        }
    }
}
