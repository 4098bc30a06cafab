/*
 * Exposes sub-index 2 of V_ExposureReserve as a state parameter titled Quality level, refreshed
 * every 1000 ms. Sub-index 1 of the same variable holds the exposure reserve as a percentage.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ExposureReserve
{
    public class QualityLevelParameter : StateParameterDecoratorBase, IQualityLevelParameter
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StateParameterBuilder<QualityLevelParameter>
            {
                Id = "V_ExposureReserve",
                SubIndex = 2,
                Title = "Quality level",
                UpdateIntervalMs = 1000
            };
        }

        public QualityLevelParameter(StateParameter parameter) : base(parameter)
        {
        }
    }
}
