/*
 * Wraps a FloatParameter behind IOutputConductivityRange1UrvParameter, with a static builder that
 * gives the device variable, sub index, unit, factor and title the value is read and shown with.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputConductivityRange1UrvParameter : FloatParameterDecoratorBase, IOutputConductivityRange1UrvParameter
{
    public OutputConductivityRange1UrvParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Describes sub index 2 of V_Cond_Range1, pairing with the Range1 Lrv class on sub index 1 of
    /// the same variable. It uses the same µS/cm unit and factor 1000, but the title names the 20
    /// mA end.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<OutputConductivityRange1UrvParameter>()
            .WithVariableId("V_Cond_Range1")
            .WithSubIndex(2)
            .WithUnit(Unit.MicroSiemensPerCentimeter)
            .WithFactor(1000)
            .WithNumberFormat(NumberFormat.General)
            .WithTitle("Conductivity @ 20 mA");
    }
}
