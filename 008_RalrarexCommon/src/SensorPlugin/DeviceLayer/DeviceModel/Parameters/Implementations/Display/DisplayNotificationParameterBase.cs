using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

/// <summary>
/// Colour the display shows for a notification; the enum numbers are the raw device values.
/// </summary>
public abstract class DisplayNotificationParameterBase(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public enum DisplayColorParameterStates
    {
        Violet = 1,
        Red = 2,
        Rosa = 4,
        Amber = 17,
        Orange = 18,
        Yellow = 20
    }
}
