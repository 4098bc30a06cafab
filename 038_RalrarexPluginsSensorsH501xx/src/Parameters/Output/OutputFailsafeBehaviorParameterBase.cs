/*
 * Holds what the failsafe-behavior parameter classes share: the decorator wrapping a
 * LongParameter, a title formatter, and the States enum with its display text.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputFailsafeBehaviorParameterBase(LongParameter parameter)
    : LongParameterDecoratorBase(parameter)
{
    /// <summary>
    /// The D2 specifier pads the channel to two digits. For example, GetTitle(4, 3) yields "Pin 4
    /// (CH03)", while 13 stays "CH13".
    /// </summary>
    private const string Description = "Pin {0} (CH{1:D2})";

    public static string GetTitle(int pinNr, int channelNr) => string.Format(Description, pinNr, channelNr);

    /// <summary>
    /// The explicit values 0 to 2 fix each member's number. Each Description attribute holds that
    /// member's label text.
    /// </summary>
    public enum States
    {
        [Description("Channel off")]
        ChannelOff = 0,
        [Description("Channel on")]
        ChannelOn = 1,
        [Description("Hold last state")]
        HoldLastState = 2,
    }
}
