/*
 * Wraps a FloatParameter behind IOutputConductivityRange2LrvParameter, and gives a static builder
 * that fixes the device variable, sub index, unit, factor and display title for that value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputConductivityRange2LrvParameter : FloatParameterDecoratorBase, IOutputConductivityRange2LrvParameter
{
    public OutputConductivityRange2LrvParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Describes sub index 1 of V_Cond_Range2, the 4 mA counterpart to the Range2 Urv class on sub
    /// index 2. Unit and factor 1000 match the Range1 and Range3 builders, so only the variable id
    /// separates the ranges.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<OutputConductivityRange2LrvParameter>()
            .WithVariableId("V_Cond_Range2")
            .WithSubIndex(1)
            .WithUnit(Unit.MicroSiemensPerCentimeter)
            .WithFactor(1000)
            .WithNumberFormat(NumberFormat.General)
            .WithTitle("Conductivity @ 4 mA");
    }
}
