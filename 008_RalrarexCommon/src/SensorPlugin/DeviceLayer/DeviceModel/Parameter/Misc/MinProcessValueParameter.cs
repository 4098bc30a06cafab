/*
 * Typed long wrapper for the minimum process value, read from sub-index 2 of the first
 * process-value variable and titled "Min. process value".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue
{
    public class MinProcessValueParameter : LongParameterDecoratorBase, IMinProcessValueParameter
    {
        public MinProcessValueParameter(LongParameter parameter)
            : base(parameter) { }

        /// <summary>
        /// The maximum uses sub-index 3 of the same variable; both request 1000 ms updates and
        /// leave the unit unset.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<MinProcessValueParameter>()
                .WithVariableId(Common.SensorPlugin.DeviceLayer.DeviceModel.VariableIdentifier.V_PV1)
                .WithSubIndex(2)
                .WithUpdateIntervalMs(1000)
                .WithTitle("Min. process value");
    }
}
