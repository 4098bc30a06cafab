/*
 * Wraps a FloatParameter so it can be used through IOutputConductivityRange1LrvParameter, and
 * supplies a static builder that says which device value it maps to and how that value is labelled
 * and shown.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputConductivityRange1LrvParameter : FloatParameterDecoratorBase, IOutputConductivityRange1LrvParameter
{
    public OutputConductivityRange1LrvParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Describes sub index 1 of V_Cond_Range1. The Range1 Urv class uses sub index 2 of the same
    /// variable, so the two indexes must stay different. The builder sets µS/cm, factor 1000 and
    /// the 4 mA title.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<OutputConductivityRange1LrvParameter>()
            .WithVariableId("V_Cond_Range1")
            .WithSubIndex(1)
            .WithUnit(Unit.MicroSiemensPerCentimeter)
            .WithFactor(1000)
            .WithNumberFormat(NumberFormat.General)
            .WithTitle("Conductivity @ 4 mA");
    }
}
