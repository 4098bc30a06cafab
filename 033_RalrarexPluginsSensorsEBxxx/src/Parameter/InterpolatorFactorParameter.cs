/*
 * Decorates a state parameter for the interpolation factor, read from sub-index 1 of the
 * V_InterpolSetting variable. GetBuilder creates the builder, and CreateStates supplies the fixed
 * list of device values with their enum labels.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    public class InterpolatorFactorParameter : StateParameterDecoratorBase, IInterpolatorFactorParameter
    {
        public InterpolatorFactorParameter(StateParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Device values are not the enum positions: value 8 maps to _8fold, which is the sixth
        /// member (ordinal 5). Values 6, 7, 9, 11 and 13 to 15 have no entry. A new list is built
        /// on each call.
        /// </summary>
        public static IEnumerable<DeviceState> CreateStates()
        {
            return new List<DeviceState>
            {
                new DeviceState(1, States._1fold),
                new DeviceState(2, States._2fold),
                new DeviceState(3, States._3fold),
                new DeviceState(4, States._4fold),
                new DeviceState(5, States._5fold),
                new DeviceState(8, States._8fold),
                new DeviceState(10, States._10fold),
                new DeviceState(12, States._12fold),
                new DeviceState(16, States._16fold)
            };
        }
        
        public static IDeviceParameterBuilder GetBuilder()
        {
            // The builder takes its states from CreateStates, so adding a factor means adding both
            // a DeviceState there and a matching enum member.
            return new StateParameterBuilder<InterpolatorFactorParameter>()
                .WithVariableId("V_InterpolSetting")
                .WithSubIndex(1)
                .WithOverwritingStates(CreateStates());
        }

        public enum States
        {
            [Description("1-fold")]
            _1fold,
            [Description("2-fold")]
            _2fold,
            [Description("3-fold")]
            _3fold,
            [Description("4-fold")]
            _4fold,
            [Description("5-fold")]
            _5fold,
            [Description("8-fold")]
            _8fold,
            [Description("10-fold")]
            _10fold,
            [Description("12-fold")]
            _12fold,
            [Description("16-fold")]
            _16fold
        }
    }
}
