/*
 * Presents sub-index 2 of the V_MdcDescriptor variable as a long-valued upper limit, built through
 * the static builder and wrapped by the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax
{
    public class MdcMaxRangeParameter : LongParameterDecoratorBase, IMdcMaxRangeParameter
    {
        public MdcMaxRangeParameter(LongParameter parameter) : base(parameter) { }
        /// <summary>
        /// The lower limit reads sub-index 1 of the same variable, so the two must keep distinct
        /// sub-indices.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() { return new LongParameterBuilder<MdcMaxRangeParameter>().WithVariableId("V_MdcDescriptor").WithSubIndex(2).WithTitle("Upper limit"); }
    }
}
