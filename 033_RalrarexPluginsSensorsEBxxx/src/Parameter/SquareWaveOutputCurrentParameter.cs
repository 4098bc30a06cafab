/*
 * Wraps a long device parameter as the square wave output's current setting at sub-index 2 of
 * V_SquarewaveOutput. GetBuilder turns the stored number into one of three named current levels.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    public class SquareWaveOutputCurrentParameter : LongParameterDecoratorBase, ISquareWaveOutputCurrentParameter
    {
        public SquareWaveOutputCurrentParameter(LongParameter parameter)
            : base((ILongParameter) parameter)
        {
        }

        /// <summary>
        /// The Description attribute carries the display text, since the member names alone would
        /// read as MilliAmpere100 and so on.
        /// </summary>
        public enum States
        {
            [Description("100 mA")]
            MilliAmpere100,
            [Description("150 mA")]
            MilliAmpere150,
            [Description("200 mA")]
            MilliAmpere200,
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SquareWaveOutputCurrentParameter>()
                .WithTitle("Current")
                .WithVariableId("V_SquarewaveOutput")
                .WithSubIndex(2)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, States.MilliAmpere100),
                    new DeviceState(1, States.MilliAmpere150),
                    new DeviceState(2, States.MilliAmpere200),
                });
        }
    }
}
