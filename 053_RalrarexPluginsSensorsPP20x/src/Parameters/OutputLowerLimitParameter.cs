/*
 * Presents a long device parameter as a choice of thirteen lower output limit steps. Each step is
 * labelled as a negative multiple of an offset, from zero to twelve. The class adds nothing to its
 * base beyond the states and the builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters
{
    public class OutputLowerLimitParameter : LongParameterDecoratorBase, IOutputLowerLimitParameter
    {
        /// <summary>
        /// Members are ordered by their multiplier, so LowOffset5 is labelled minus five times the
        /// offset. The size of the offset is not defined here.
        /// </summary>
        public enum States
        {
            [Description("- Offset*0")]
            LowOffset0,
            [Description("- Offset*1")]
            LowOffset1,
            [Description("- Offset*2")]
            LowOffset2,
            [Description("- Offset*3")]
            LowOffset3,
            [Description("- Offset*4")]
            LowOffset4,
            [Description("- Offset*5")]
            LowOffset5,
            [Description("- Offset*6")]
            LowOffset6,
            [Description("- Offset*7")]
            LowOffset7,
            [Description("- Offset*8")]
            LowOffset8,
            [Description("- Offset*9")]
            LowOffset9,
            [Description("- Offset*10")]
            LowOffset10,
            [Description("- Offset*11")]
            LowOffset11,
            [Description("- Offset*12")]
            LowOffset12
        }

        public OutputLowerLimitParameter(LongParameter parameter)
            : base(parameter)
        { }

        /// <summary>
        /// Unlike FlexOutputTypeParameter, no sub index is set. The variable is Output_Limit_Lower.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OutputLowerLimitParameter>()
                .WithVariableId("Output_Limit_Lower")
                .WithTitle("Lower output limit")
                .WithStates<States>();
    }
}
