/*
 * Wraps a FloatParameter behind IOutputConductivityRange3UrvParameter, with a static builder that
 * says which device value it maps to and how it is shown.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputConductivityRange3UrvParameter : FloatParameterDecoratorBase, IOutputConductivityRange3UrvParameter
{
    public OutputConductivityRange3UrvParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Describes sub index 2 of V_Cond_Range3, the 20 mA value paired with the Range3 Lrv class on
    /// sub index 1. Unit, factor 1000 and general number format match the other five builders.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<OutputConductivityRange3UrvParameter>()
            .WithVariableId("V_Cond_Range3")
            .WithSubIndex(2)
            .WithUnit(Unit.MicroSiemensPerCentimeter)
            .WithFactor(1000)
            .WithNumberFormat(NumberFormat.General)
            .WithTitle("Conductivity @ 20 mA");
    }
}
