/*
 * Typed long wrapper for the peak-peak process value, read from sub-index 6 of the first
 * process-value variable and titled "Peak-peak process value".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue
{
    public class PeakPeakProcessValueParameter : LongParameterDecoratorBase, IPeakPeakProcessValueParameter
    {
        public PeakPeakProcessValueParameter(LongParameter parameter)
            : base(parameter) { }

        /// <summary>
        /// This shares the variable, the 1000 ms interval and the absent unit with the min and max
        /// process-value builders at sub-indexes 2 and 3.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<PeakPeakProcessValueParameter>()
                .WithVariableId(Common.SensorPlugin.DeviceLayer.DeviceModel.VariableIdentifier.V_PV1)
                .WithSubIndex(6)
                .WithUpdateIntervalMs(1000)
                .WithTitle("Peak-peak process value");
    }
}
