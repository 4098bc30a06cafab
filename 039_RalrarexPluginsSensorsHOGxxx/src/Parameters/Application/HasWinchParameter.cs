/*
 * Wraps a long device parameter that records the winch setup. GetBuilder binds it to the device
 * variable id, gives it a title, and limits its values to the States enum.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;

public class HasWinchParameter(LongParameter parameter)
    : LongParameterDecoratorBase(parameter), IHasWinchParameter
{
    /// <summary>
    /// The members have no explicit values, so they are 0, 1 and 2 in the order written. Reordering
    /// them changes those numbers.
    /// </summary>
    public enum States
    {
        [Description("With winch")]
        WithWinch,

        [Description("With linear motion")]
        WithLinearWinch,

        [Description("Without winch")]
        WithoutWinch,
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<HasWinchParameter>()
            .WithVariableId("SDL_DID_HAS_WINCH")
            .WithTitle("Winch")
            .WithStates<States>();
    }
}
