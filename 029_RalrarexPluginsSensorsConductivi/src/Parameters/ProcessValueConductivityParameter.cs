/*
 * Wraps a float parameter for the conductivity process value, read from sub-index 1 of
 * V_Process_Value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class ProcessValueConductivityParameter : FloatParameterDecoratorBase, IProcessValueConductivityParameter
{
    public ProcessValueConductivityParameter(FloatParameter parameter) : base(parameter) { }

    /// <summary>
    /// No factor is set here, unlike the current-limit and temperature parameters, and the unit is
    /// microsiemens per centimetre.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new FloatParameterBuilder<ProcessValueConductivityParameter>()
            .WithVariableId("V_Process_Value")
            .WithSubIndex(1)
            .WithUnit(Unit.MicroSiemensPerCentimeter)
            .WithTitle("Process value conductivity");
}
