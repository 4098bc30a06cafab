/*
 * Presents a long device parameter as a choice of sixteen upper output limit steps. Each step is
 * labelled as a positive multiple of an offset, from zero to fifteen, which is three more steps
 * than the lower limit offers. Only the states and the builder are added to the base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters
{
    public class OutputUpperLimitParameter : LongParameterDecoratorBase, IOutputUpperLimitParameter
    {
        /// <summary>
        /// HighOffsetN carries the label plus N times the offset, for N from 0 to 15. The size of
        /// the offset is not defined here.
        /// </summary>
        public enum States
        {
            [Description("+ Offset*0")]
            HighOffset0,
            [Description("+ Offset*1")]
            HighOffset1,
            [Description("+ Offset*2")]
            HighOffset2,
            [Description("+ Offset*3")]
            HighOffset3,
            [Description("+ Offset*4")]
            HighOffset4,
            [Description("+ Offset*5")]
            HighOffset5,
            [Description("+ Offset*6")]
            HighOffset6,
            [Description("+ Offset*7")]
            HighOffset7,
            [Description("+ Offset*8")]
            HighOffset8,
            [Description("+ Offset*9")]
            HighOffset9,
            [Description("+ Offset*10")]
            HighOffset10,
            [Description("+ Offset*11")]
            HighOffset11,
            [Description("+ Offset*12")]
            HighOffset12,
            [Description("+ Offset*13")]
            HighOffset13,
            [Description("+ Offset*14")]
            HighOffset14,
            [Description("+ Offset*15")]
            HighOffset15
        }

        public OutputUpperLimitParameter(LongParameter parameter)
            : base(parameter)
        { }

        /// <summary>
        /// Registers under Output_Limit_Upper with the States enum as its values and, as with the
        /// lower limit, without a sub index.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OutputUpperLimitParameter>()
                .WithVariableId("Output_Limit_Upper")
                .WithTitle("Upper output limit")
                .WithStates<States>();
    }
}
