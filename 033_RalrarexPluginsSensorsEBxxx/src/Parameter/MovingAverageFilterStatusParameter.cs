/*
 * Exposes sub-index 11 of V_MAFilter, titled Status, as a long parameter with two labelled raw
 * values. It is built the same way as the averaging-time parameter at sub-index 12 of that
 * variable: CreateStates supplies the value-to-label list, and GetBuilder passes it on.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    //--------------------------------------------
    //Clause: 7.2.6.1 Moving Average Filter (MAF)
    //Index: 11 (0x0B)
    public class MovingAverageFilterStatusParameter : LongParameterDecoratorBase, IMovingAverageFilterStatusParameter
    {
        public MovingAverageFilterStatusParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Enum ordinals run opposite to the device values: Enabled is 0 and Disabled is 1.
        /// CreateStates maps raw 1 to Enabled and raw 0 to Disabled.
        /// </summary>
        public enum States
        {
            [Description("Enabled")] Enabled,
            [Description("Disabled")] Disabled
        }

        public static IEnumerable<DeviceState> CreateStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(1, States.Enabled),
                new DeviceState(0, States.Disabled)
            };
        }

        /// <summary>
        /// The title distinguishes this entry from the speed setting that shares V_MAFilter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<MovingAverageFilterStatusParameter>()
                .WithVariableId("V_MAFilter")
                .WithSubIndex(11)
                .WithTitle("Status")
                .WithOverwritingStates(CreateStates());
        }
    }
}
