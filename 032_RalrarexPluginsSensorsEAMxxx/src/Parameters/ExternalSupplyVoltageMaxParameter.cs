/*
 * Describes the maximum supply-voltage reading as a long parameter. The class only wraps a
 * LongParameter through the decorator base, and GetBuilder supplies its id, title, unit, polling
 * interval and scaling.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Parameters
{
    public class ExternalSupplyVoltageMaxParameter : LongParameterDecoratorBase, IExternalSupplyVoltageMaxParameter
    {
        public ExternalSupplyVoltageMaxParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Configured like the current and minimum readings except for the variable id suffix
            // and the title. Keep the factor and format in step with those two so the three values
            // stay comparable.
            return new LongParameterBuilder<ExternalSupplyVoltageMaxParameter>()
                .WithVariableId("2A20_03_Max")
                .WithSubIndex(0)
                .WithTitle("Max.")
                .WithUnit(Unit.Volt)
                .WithUpdateIntervalMs(1000)
                .WithFactor(0.001)
                .WithNumberFormat(NumberFormat.OneDecimal);
        }
    }
}
