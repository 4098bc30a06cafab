/*
 * Long parameter holding the process temperature offset at sub-index 11 of "V_ProcessValueOffset",
 * in degrees Celsius. It adds nothing beyond the decorator base and its builder settings.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class ProcessTemperatureOffsetParameter : LongParameterDecoratorBase, IProcessTemperatureOffsetParameter
    {
        public ProcessTemperatureOffsetParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No update interval is set, unlike the float temperature readings that refresh every
            // 2000 ms.
            return new LongParameterBuilder<ProcessTemperatureOffsetParameter>
            {
                Id = "V_ProcessValueOffset",
                Title = "Process temp. offset",
                Unit = Unit.Celsius,
                SubIndex = 11
            };
        }
    }
}
