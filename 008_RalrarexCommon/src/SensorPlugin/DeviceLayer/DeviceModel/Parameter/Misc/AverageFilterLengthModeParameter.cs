/*
 * Models the average filter length as a state parameter with enumerated values. GetBuilder binds
 * V_TaringSettings at sub-index 2 and registers eight raw device values, each paired with a member
 * of the nested States enum. The constructor wraps the built state parameter in the decorator
 * base. The raw value a device sends and the enum member's own number differ, so casting a raw
 * value to States yields a different member than the registered list does.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length.AverageFilterLengthModeParameter.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length
{
    public class AverageFilterLengthModeParameter : StateParameterDecoratorBase, IAverageFilterLengthModeParameter
    {
        public AverageFilterLengthModeParameter(StateParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new StateParameterBuilder<AverageFilterLengthModeParameter>()
            {
                Id = "V_TaringSettings",
                Title = "Average filter length",
                SubIndex = 2,                                
            };
            // Raw 0 maps to Disabled, and raw 1 to 7 map in order to Samples2 up to Samples128.
            // For example, raw 3 yields Samples8, whose enum number is 2, while a cast of 3 would
            // give Samples16.
            builder
                .States.AddRange(
                    new List<DeviceState>
                    {
                        new DeviceState(0, Disabled),
                        new DeviceState(1, Samples2),
                        new DeviceState(2, Samples4),
                        new DeviceState(3, Samples8),
                        new DeviceState(4, Samples16),
                        new DeviceState(5, Samples32),
                        new DeviceState(6, Samples64),
                        new DeviceState(7, Samples128),
                    }
                );

            return builder;
        }

        /// <summary>
        /// Enum numbers 0 to 6 stand for 2 to 128 samples, doubling each step, and Disabled comes
        /// last at 7. Each Description also gives a duration of 0.125 ms per sample, so 16 samples
        /// is listed as 2 ms.
        /// </summary>
        public enum States
        {
            [Description("2 samples (0.25 ms)")]
            Samples2 = 0,
            [Description("4 samples (0.5 ms)")]
            Samples4 = 1,
            [Description("8 samples (1 ms)")]
            Samples8 = 2,
            [Description("16 samples (2 ms)")]
            Samples16 = 3,
            [Description("32 samples (4 ms)")]
            Samples32 = 4,
            [Description("64 samples (8 ms)")]
            Samples64 = 5,
            [Description("128 samples (16 ms)")]
            Samples128 = 6,
            /// <summary>
            /// This is the only member without a Description attribute.
            /// </summary>
            Disabled = 7,
        }
    }
}
