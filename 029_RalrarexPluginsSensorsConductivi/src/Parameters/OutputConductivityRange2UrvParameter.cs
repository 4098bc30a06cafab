/*
 * Wraps a FloatParameter behind IOutputConductivityRange2UrvParameter, and offers a static builder
 * that says where the value sits on the device and how it is labelled and formatted.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputConductivityRange2UrvParameter : FloatParameterDecoratorBase, IOutputConductivityRange2UrvParameter
{
    public OutputConductivityRange2UrvParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Describes sub index 2 of V_Cond_Range2, paired with sub index 1 in the Range2 Lrv class.
    /// Swapping the index would make this title, "@ 20 mA", show that class's value. The unit is
    /// µS/cm with factor 1000.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<OutputConductivityRange2UrvParameter>()
            .WithVariableId("V_Cond_Range2")
            .WithSubIndex(2)
            .WithUnit(Unit.MicroSiemensPerCentimeter)
            .WithFactor(1000)
            .WithNumberFormat(NumberFormat.General)
            .WithTitle("Conductivity @ 20 mA");
    }
}
