/*
 * Describes one supply-voltage reading of the device as a long-valued parameter. The class only
 * wraps an already built LongParameter through the decorator base, and the static GetBuilder
 * supplies the metadata used to create it, with the value polled every 1000 ms.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters
{
    public class ExternalSupplyVoltageCurrentParameter : LongParameterDecoratorBase, IExternalSupplyVoltageCurrentParameter
    {
        public ExternalSupplyVoltageCurrentParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The factor scales the raw long for display. If it multiplies, a raw 12345 becomes
            // 12.345 and shows as 12.3 V in the one-decimal format.
            return new LongParameterBuilder<ExternalSupplyVoltageCurrentParameter>()
                .WithVariableId("2A20_01_Current")
                .WithSubIndex(0)
                .WithTitle("Current")
                .WithUnit(Unit.Volt)
                .WithUpdateIntervalMs(1000)
                .WithFactor(0.001)
                .WithNumberFormat(NumberFormat.OneDecimal);
        }
    }
}
