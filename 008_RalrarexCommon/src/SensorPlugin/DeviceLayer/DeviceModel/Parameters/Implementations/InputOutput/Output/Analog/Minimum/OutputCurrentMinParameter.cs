/*
 * Exposes sub-index 7 of V_Analog_Output_Scale as a long parameter in milliamperes with the title
 * Min. output current.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;

public class OutputCurrentMinParameter : LongParameterDecoratorBase, IOutputCurrentMinParameter
{
    public OutputCurrentMinParameter(LongParameter parameter) : base(parameter) { }

    /// <summary>
    /// Sets the address, title and unit through chained With calls instead of the object
    /// initializer that the other Minimum parameters use. The chain's result is returned as the
    /// IDeviceParameterBuilder.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputCurrentMinParameter>()
            .WithVariableId("V_Analog_Output_Scale")
            .WithSubIndex(7)
            .WithTitle("Min. output current")
            .WithUnit(Unit.Milliampere);

}
