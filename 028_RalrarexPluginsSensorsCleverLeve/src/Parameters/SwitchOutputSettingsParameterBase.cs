/*
 * Wraps a long device parameter as a switch output setting and supplies the table that maps raw
 * device values to output types.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public abstract class SwitchOutputSettingsParameterBase : LongParameterDecoratorBase
{
    protected SwitchOutputSettingsParameterBase(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Raw values 0 to 3 map to PNP, NPN, push-pull and Disabled, and this table sets them rather
    /// than enum order, since Disabled's enum ordinal is 4.
    /// </summary>
    protected static IEnumerable<DeviceState> CreateStates() =>
        new List<DeviceState>()
        {
            new(0, States.Pnp),
            new(1, States.Npn),
            new(2, States.DigitalPushPull),
            new(3, States.Disabled)
        };

    public enum States
    {
        [Description("PNP")]
        Pnp,
        [Description("NPN")]
        Npn,
        [Description("Push-Pull")]
        DigitalPushPull,
        [Description("4-20 mA")]
        Analog4To20mA,
        Disabled
    }
}
