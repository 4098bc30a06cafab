/*
 * Describes switch 2's output polarity as a long parameter, with its states coming from
 * OutputPolarityParameterBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2OutputPolarityParameter(LongParameter parameter) : OutputPolarityParameterBase(parameter)
{
    /// <summary>
    /// Uses sub-index 1 of V_Switch2_Output_Logic. The base's CreateStates supplies the state list
    /// passed to WithOverwritingStates.
    /// </summary>
    public static new IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Switch2OutputPolarityParameter>()
            .WithVariableId("V_Switch2_Output_Logic")
            .WithSubIndex(1)
            .WithOverwritingStates(CreateStates());

}
