/*
 * Defines the calculated float parameter for the upper range value (pressure at 100%) on the
 * shared PScaleFloatParameterBase, with a static builder that sets its display title and general
 * number format.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class PressureAtHundredPercentCalculatedFloatParameter: PScaleFloatParameterBase
{
    /// <summary>
    /// Passes the wrapped calculated parameter and a true flag to the base, the same arguments the
    /// 0% counterpart uses.
    /// </summary>
    public PressureAtHundredPercentCalculatedFloatParameter(CalculatedFloatParameter parameter)
        : base(parameter, true)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The builder is typed on this class; only the title separates it from the 0% builder.
        return new CalculatedFloatParameterBuilder<PressureAtHundredPercentCalculatedFloatParameter>().WithTitle("Pressure at 100% (URV)")
            .WithNumberFormat(NumberFormat.General);
    }
}
