/*
 * Wraps a float parameter for a resistance value kept at sub-index 10 of V_Adjustment_parameter,
 * and supplies the builder that describes it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class ResistanceValueParameter : FloatParameterDecoratorBase, IResistanceValueParameter
{
    public ResistanceValueParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Unlike the other float parameters here, it sets a decimal number format and no factor, with
    /// ohm as the unit.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new FloatParameterBuilder<ResistanceValueParameter>()
            .WithVariableId("V_Adjustment_parameter")
            .WithSubIndex(10)
            .WithUnit(Unit.Ohm)
            .WithNumberFormat(NumberFormat.Decimal)
            .WithTitle("Resistance value");
}
