using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Uncertainty
{
    /// <summary>
    /// Uncertainty value, which plugin 049 attaches in place of the quality value. No sensor in the
    /// tree names its variable: it is named after the quality value's ("V_QualityValue", sub-index 1).
    /// </summary>
    public class UncertaintyValueLongParameter : LongParameterDecoratorBase, IUncertaintyValueLongParameter
    {
        public UncertaintyValueLongParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<UncertaintyValueLongParameter>()
                .WithVariableId("V_UncertaintyValue")
                .WithSubIndex(1)
                .WithTitle("Uncertainty value");
        }
    }
}
