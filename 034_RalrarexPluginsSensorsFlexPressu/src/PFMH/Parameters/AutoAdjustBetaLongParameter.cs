/*
 * Declares the long parameter "AutoAdjustBeta", titled "Sensor offset", shown in scientific
 * notation and limited to 0 through 20000. It builds on RawPScaleLongParameterDecoratorBase rather
 * than the plain long decorator that AccuracyParameter uses.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class AutoAdjustBetaLongParameter : RawPScaleLongParameterDecoratorBase
{
    public AutoAdjustBetaLongParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<AutoAdjustBetaLongParameter>()
            .WithVariableId("AutoAdjustBeta")
            .WithTitle("Sensor offset")
            .WithNumberFormat(NumberFormat.Scientific)
            .WithMaxLimit(20000d)
            .WithMinLimit(0);
    }
}
