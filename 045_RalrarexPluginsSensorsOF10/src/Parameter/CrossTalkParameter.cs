/*
 * Declares the OF10 anti-crosstalk setting as an empty key interface plus a LongParameter
 * decorator, whose builder maps three raw device values onto the nested States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

/// <summary>
/// Key of the anti-crosstalk channel parameter.
/// </summary>
public interface ICrossTalkParameter : ILongParameter
{
}

public class CrossTalkParameter : LongParameterDecoratorBase, ICrossTalkParameter
{
    public CrossTalkParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Raw 0 maps to Disabled, 1 to ChannelA and 2 to ChannelB.
        return new LongParameterBuilder<CrossTalkParameter>()
            .WithVariableId("V_CrosstalkMode")
            .WithTitle("Anti-crosstalk")
            .WithState(0, States.Disabled)
            .WithState(1, States.ChannelA)
            .WithState(2, States.ChannelB);
    }

    public enum States
    {
        /// <summary>
        /// Each Description attribute carries the display text for its state, which can differ from
        /// the member name.
        /// </summary>
        [Description("Disabled- full speed")] Disabled,
        [Description("Channel A")] ChannelA,
        [Description("Channel B")] ChannelB
    }
}
