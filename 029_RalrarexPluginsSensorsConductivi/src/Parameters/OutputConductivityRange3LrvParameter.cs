/*
 * Wraps a FloatParameter behind IOutputConductivityRange3LrvParameter, and supplies a static
 * builder that gives its device variable, sub index, unit, factor, number format and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputConductivityRange3LrvParameter : FloatParameterDecoratorBase, IOutputConductivityRange3LrvParameter
{
    public OutputConductivityRange3LrvParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Describes sub index 1 of V_Cond_Range3, the 4 mA value paired with the Range3 Urv class on
    /// sub index 2. A wrong variable id here would point at the Range1 or Range2 values instead.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<OutputConductivityRange3LrvParameter>()
            .WithVariableId("V_Cond_Range3")
            .WithSubIndex(1)
            .WithUnit(Unit.MicroSiemensPerCentimeter)
            .WithFactor(1000)
            .WithNumberFormat(NumberFormat.General)
            .WithTitle("Conductivity @ 4 mA");
    }
}
