/*
 * Sets the output current used while in the error state, as an integer parameter in milliamperes.
 * It reads sub-index 2 of V_Output_Error, whose sub-index 1 holds the error channel selection.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputErrorValueParameter : LongParameterDecoratorBase, IOutputErrorValueParameter
{
    public OutputErrorValueParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The milliampere unit and 0.001 factor are the same as the upper current limit parameter, so
    /// both currents are scaled alike.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<OutputErrorValueParameter>()
            .WithVariableId("V_Output_Error")
            .WithSubIndex(2)
            .WithUnit(Unit.Milliampere)
            .WithFactor(0.001)
            .WithTitle("Error value");
    }
}
