/*
 * Exposes SDL_DID_APPLICATION_DIRECTION as a long parameter with two named states. The builder
 * binds the variable, the title and the States enum, and DirectionIsCw tests the current value
 * against them.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;

/// <summary>
/// The direction the application turns in: 1 is clockwise, as the mechanical chart writes it.
/// </summary>
public class ApplicationDirectionParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IApplicationDirectionParameter
{
    public enum States
    {
        [Description("CCW")]
        Ccw = 0,

        [Description("CW")]
        Cw = 1
    }

    /// <summary>
    /// Only a value of exactly 1 gives true; 0 and any other value give false.
    /// </summary>
    public bool DirectionIsCw() => Value == (long)States.Cw;

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ApplicationDirectionParameter>()
            .WithVariableId("SDL_DID_APPLICATION_DIRECTION")
            .WithTitle("Application direction")
            .WithStates<States>();
    }
}
