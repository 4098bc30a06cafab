/*
 * Presents sub-index 1 of the V_MdcDescriptor variable as a long-valued lower limit; the
 * constructor only hands the built LongParameter to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax
{
    public class MdcMinRangeParameter : LongParameterDecoratorBase, IMdcMinRangeParameter
    {
        public MdcMinRangeParameter(LongParameter parameter) : base(parameter) { }
        /// <summary>
        /// Within V_MdcDescriptor, sub-indices 1 to 4 hold the lower limit, upper limit, unit code
        /// and scale exponent in turn.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() { return new LongParameterBuilder<MdcMinRangeParameter>().WithVariableId("V_MdcDescriptor").WithSubIndex(1).WithTitle("Lower limit"); }
    }
}
