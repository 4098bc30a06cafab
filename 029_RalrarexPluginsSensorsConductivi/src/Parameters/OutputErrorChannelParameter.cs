/*
 * Selects which measurement channel drives the output into its error state. It is stored as an
 * integer parameter, and the builder maps raw device codes onto the nested States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputErrorChannelParameter : LongParameterDecoratorBase, IOutputErrorChannelParameter
{
    public OutputErrorChannelParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Enum values are not the raw device codes. The builder maps raw 1 to Temperature (0), raw 0
    /// to Conductivity (1), raw 2 to Both (2) and raw 255 to None (3).
    /// </summary>
    public enum States
    {
        Temperature = 0,
        Conductivity = 1,
        Both = 2,
        None = 3
    }

    /// <summary>
    /// Uses sub-index 1 of V_Output_Error, which it shares with the error value parameter at
    /// sub-index 2.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<OutputErrorChannelParameter>()
            .WithVariableId("V_Output_Error")
            .WithSubIndex(1)
            .WithTitle("Error channel")
            .WithState(1, States.Temperature)
            .WithState(0, States.Conductivity)
            .WithState(2, States.Both)
            .WithState(255, States.None);
    }
}
