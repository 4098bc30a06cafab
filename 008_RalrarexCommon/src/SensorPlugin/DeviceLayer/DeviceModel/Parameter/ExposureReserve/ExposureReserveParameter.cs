/*
 * Wraps a long device parameter as the exposure reserve, in percent, read from sub-index 1 of
 * V_ExposureReserve every 1000 ms. Sub-index 2 of the same variable is exposed separately by
 * QualityLevelParameter, so the two share one device variable and one refresh interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    /// <summary>
    /// Adds no members beyond GetBuilder and the pass-through constructor.
    /// </summary>
    public class ExposureReserveParameter : LongParameterDecoratorBase, IExposureReserveParameter
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<ExposureReserveParameter>()
                .WithVariableId("V_ExposureReserve")
                .WithSubIndex(1)
                .WithUnit(Unit.Percentage)
                .WithTitle("Exposure reserve")
                .WithUpdateIntervalMs(1000);
        }

        public ExposureReserveParameter(LongParameter parameter) : base(parameter)
        {
        }
    }
}
