/*
 * Wraps sub-index 1 of V_PV_2PointScalerTeach as a long parameter and declares the teach modes it
 * can name. Sub-index 2 of the same variable holds the teach status. Unlike that status parameter,
 * this builder adds no WithState pairs and no title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.InputScale
{
    public class InputScaleCornerTeachModeParameter : LongParameterDecoratorBase, IInputScaleCornerTeachModeParameter
    {
        /// <summary>
        /// Members take the implicit values 0 to 3 in declaration order. Each Description attribute
        /// holds the display text for its member.
        /// </summary>
        public enum States
        {
            [Description("Single point")]
            SinglePoint,

            [Description("Fixed slope gradient")]
            FixedSlopeGradient,
            /// <summary>
            /// The corner teach modes of the Selrivan plugin.
            /// </summary>
            [Description("Teach by pin")]
            TeachByPin,
            [Description("Teach by software command")]
            TeachBySoftwareCommand
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<InputScaleCornerTeachModeParameter>()
                .WithVariableId("V_PV_2PointScalerTeach")
                .WithSubIndex(1);
        }

        public InputScaleCornerTeachModeParameter(LongParameter parameter) : base(parameter)
        {
        }
    }
}
