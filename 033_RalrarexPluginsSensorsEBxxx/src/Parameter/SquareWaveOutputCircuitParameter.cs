/*
 * Wraps a long device parameter as the square wave output's circuit selection. GetBuilder binds it
 * to sub-index 1 of V_SquarewaveOutput. It replaces the plain number with three named states, so
 * the device value is shown as a choice instead of an integer.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    public class SquareWaveOutputCircuitParameter : LongParameterDecoratorBase, ISquareWaveOutputCircuitParameter
    {
        public SquareWaveOutputCircuitParameter(LongParameter parameter)
            : base((ILongParameter) parameter)
        {
        }

        /// <summary>
        /// The Description texts are the display strings for the two active choices; Disabled has
        /// no Description.
        /// </summary>
        public enum States
        {
            Disabled,
            [Description("HTL/TTL (supply voltage dependent)")]
            HTL_TTL,
            [Description("TTL/RS422")]
            TTL_RS422,
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SquareWaveOutputCircuitParameter>()
                .WithTitle("Circuit")
                .WithVariableId("V_SquarewaveOutput")
                .WithSubIndex(1)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, States.Disabled),
                    new DeviceState(1, States.HTL_TTL),
                    new DeviceState(2, States.TTL_RS422),
                });
        }
    }
}
