using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Uncertainty
{
    /// <summary>
    /// Uncertainty bit threshold, which plugin 049 attaches in place of the quality bit threshold.
    /// No sensor in the tree names its variable: it is named after the quality bit threshold's.
    /// </summary>
    public class UncertaintyBitThresholdLongParameter : LongParameterDecoratorBase, IUncertaintyBitThresholdLongParameter
    {
        public UncertaintyBitThresholdLongParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<UncertaintyBitThresholdLongParameter>()
                .WithVariableId("V_UncertaintyBitThreshold")
                .WithTitle("Uncertainty bit threshold");
        }
    }
}
