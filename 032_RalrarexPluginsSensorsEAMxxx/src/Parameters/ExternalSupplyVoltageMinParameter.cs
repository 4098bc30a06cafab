/*
 * Describes the minimum supply-voltage reading. The constructor hands the LongParameter to the
 * decorator base, and GetBuilder is the static source of its metadata.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters
{
    public class ExternalSupplyVoltageMinParameter : LongParameterDecoratorBase, IExternalSupplyVoltageMinParameter
    {
        public ExternalSupplyVoltageMinParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // With the 0.001 factor and the one-decimal format, a raw 4800 reads as 4.8 V. The id
            // "2A20_02_Min" sits between the current (01) and max (03) entries.
            return new LongParameterBuilder<ExternalSupplyVoltageMinParameter>()
                .WithVariableId("2A20_02_Min")
                .WithSubIndex(0)
                .WithTitle("Min.")
                .WithUnit(Unit.Volt)
                .WithUpdateIntervalMs(1000)
                .WithFactor(0.001)
                .WithNumberFormat(NumberFormat.OneDecimal);
        }
    }
}
