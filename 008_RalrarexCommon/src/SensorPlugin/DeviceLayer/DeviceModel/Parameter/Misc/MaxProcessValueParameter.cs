/*
 * Typed long wrapper for the maximum process value, read from sub-index 3 of the first
 * process-value variable and titled "Max. process value".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue
{
    public class MaxProcessValueParameter : LongParameterDecoratorBase, IMaxProcessValueParameter
    {
        public MaxProcessValueParameter(LongParameter parameter)
            : base(parameter) { }

        /// <summary>
        /// The siblings on this variable use sub-index 2 for the minimum and 6 for peak-peak. All
        /// three request a 1000 ms update interval and set no unit.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<MaxProcessValueParameter>()
                .WithVariableId(Common.SensorPlugin.DeviceLayer.DeviceModel.VariableIdentifier.V_PV1)
                .WithSubIndex(3)
                .WithUpdateIntervalMs(1000)
                .WithTitle("Max. process value");
    }
}
