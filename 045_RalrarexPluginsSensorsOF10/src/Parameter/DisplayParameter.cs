/*
 * Declares the OF10 display setting as an empty key interface plus a LongParameter decorator whose
 * builder maps two raw device values onto the nested States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using System.ComponentModel;


namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

/// <summary>
/// Key of the display timeout parameter.
/// </summary>
public interface IDisplayParameter : ILongParameter
{
}

public class DisplayParameter : LongParameterDecoratorBase, IDisplayParameter
{
    public DisplayParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DisplayParameter>()
             .WithVariableId("V_Display")
             .WithTitle("Display")
             .WithState(0, States.AlwaysOn)
             .WithState(1, States.Auto);
    }

    public enum States
    {
        [Description("Always on")] AlwaysOn,
        [Description("Auto (5 min)")] Auto
    }

}
