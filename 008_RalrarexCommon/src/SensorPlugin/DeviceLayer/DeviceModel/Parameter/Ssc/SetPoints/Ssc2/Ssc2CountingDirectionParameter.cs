/*
 * Wraps a long device parameter read from sub-index 1 of "V_SSC2_Setpoints" and names its two raw
 * values through a nested enum. GetBuilder pairs each number with one enum member, so a raw value
 * of 0 maps to DownCountingDirection and a raw value of 1 maps to UpCountingDirection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints
{
    public class Ssc2CountingDirectionParameter : LongParameterDecoratorBase, ISsc2CountingDirectionParameter
    {
        /// <summary>
        /// The members are given the explicit values 0 and 1 so they line up with the long values
        /// passed to DeviceState in GetBuilder. The Description attributes hold readable text for
        /// each direction.
        /// </summary>
        public enum States
        {
            [Description("Down counting")]
            DownCountingDirection = 0,
            [Description("Up counting")]
            UpCountingDirection = 1
        }

        public Ssc2CountingDirectionParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc2CountingDirectionParameter>()
                .WithVariableId("V_SSC2_Setpoints")
                .WithSubIndex(1)
                .WithTitle("Switch point 1")
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0L, States.DownCountingDirection, null),
                    new DeviceState(1L, States.UpCountingDirection, null)
                });
        }
    }
}
