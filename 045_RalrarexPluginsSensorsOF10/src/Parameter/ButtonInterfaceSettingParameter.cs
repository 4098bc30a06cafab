/*
 * Declares the OF10 button interface setting: an empty key interface and a LongParameter decorator
 * whose builder names the device variable and title and pairs each raw value with a member of the
 * nested States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

/// <summary>
/// Key of the button interface setting parameter.
/// </summary>
public interface IButtonInterfaceSettingParameter : ILongParameter
{
}

public class ButtonInterfaceSettingParameter : LongParameterDecoratorBase, IButtonInterfaceSettingParameter
{
    public ButtonInterfaceSettingParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Raw values 0, 1 and 2 map to Unlocked, Locked and Secured; no state is registered here
        // for any other raw value.
        return new LongParameterBuilder<ButtonInterfaceSettingParameter>()
            .WithVariableId("V_InterfaceMode")
            .WithTitle("Button interface")
            .WithState(0, States.Unlocked)
            .WithState(1, States.Locked)
            .WithState(2, States.Secured);
    }
    public enum States
    {
        [Description("Unlocked")] Unlocked,
        [Description("Locked")] Locked,
        [Description("Secured")] Secured
    }
}
