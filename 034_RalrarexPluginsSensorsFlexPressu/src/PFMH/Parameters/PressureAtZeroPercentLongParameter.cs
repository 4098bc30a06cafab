/*
 * Declares the device parameter for the pressure at 0 % of range. It is a long value wrapped by
 * the raw pressure-scale decorator base. Its builder gives the plugin the variable id "Pressure at
 * 0%", the title, the number format and the limits needed to create it.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class PressureAtZeroPercentLongParameter : RawPScaleLongParameterDecoratorBase
{
    public PressureAtZeroPercentLongParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<PressureAtZeroPercentLongParameter>()
            .WithVariableId("Pressure at 0%")
            .WithTitle("Pressure at 0% (LRV)")
            .WithNumberFormat(NumberFormat.DynamicDecimalWithSiPrefixes)
            .WithMaxLimit(50000d)
            .WithMinLimit(0d);
}
