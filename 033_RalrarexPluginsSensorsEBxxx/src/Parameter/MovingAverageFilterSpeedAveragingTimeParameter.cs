/*
 * Exposes sub-index 12 of V_MAFilter as a long parameter whose raw values are restricted to six
 * averaging times. CreateStates pairs each raw millisecond value with an enum label, and
 * GetBuilder hands that list to the builder together with the variable and sub-index. The same
 * variable's sub-index 11 holds the filter status.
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
    //Index: 12 (0x0C)
    public class MovingAverageFilterSpeedAveragingTimeParameter : LongParameterDecoratorBase, IMovingAverageFilterSpeedAveragingTimeParameter
    {
        public MovingAverageFilterSpeedAveragingTimeParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Member names echo the raw values, but their own integers are ordinals. For example, _50
        /// is 3, so only the pairing in CreateStates links a label to its device value.
        /// </summary>
        public enum States
        {
            [Description("5 ms")] _5,
            [Description("10 ms")] _10,
            [Description("20 ms")] _20,
            [Description("50 ms")] _50,
            [Description("100 ms")] _100,
            [Description("200 ms")] _200
        }

        public static IEnumerable<DeviceState> CreateStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(5, States._5),
                new DeviceState(10, States._10),
                new DeviceState(20, States._20),
                new DeviceState(50, States._50),
                new DeviceState(100, States._100),
                new DeviceState(200, States._200)
            };
        }

        /// <summary>
        /// Replaces the states with the six-entry list. A raw value outside 5, 10, 20, 50, 100 and
        /// 200 has no matching label in it.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<MovingAverageFilterSpeedAveragingTimeParameter>()
                    .WithVariableId("V_MAFilter")
                    .WithSubIndex(12)
                    .WithOverwritingStates(CreateStates());
        }
    }
}
