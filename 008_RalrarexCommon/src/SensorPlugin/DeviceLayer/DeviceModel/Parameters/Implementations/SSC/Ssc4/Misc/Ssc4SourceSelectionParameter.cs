/*
 * Exposes the SSC4 source selection, stored at sub-index 31 of "V_SSC_ProcessValueSettings". The
 * auto-reset parameter reads sub-index 32 of that same variable, so both settings come from one
 * device variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc
{
    public class Ssc4SourceSelectionParameter : SscXSourceSelectionParameterBase, ISsc4SourceSelectionParameter
    {
        public Ssc4SourceSelectionParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Unlike the auto-reset and polarity builders, this one maps no states and sets no unit.
        /// It supplies only the variable id, the sub-index and the title, and leaves any value
        /// handling to SscXSourceSelectionParameterBase.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc4SourceSelectionParameter>()
                .WithVariableId("V_SSC_ProcessValueSettings")
                .WithSubIndex(31)
                .WithTitle("Source selection");
        }
    }
}
