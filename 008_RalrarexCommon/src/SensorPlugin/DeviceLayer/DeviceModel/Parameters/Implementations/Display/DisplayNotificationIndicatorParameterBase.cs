using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Display;

/// <summary>
/// How the display indicates a notification; the enum numbers are the raw device values.
/// </summary>
public abstract class DisplayNotificationIndicatorParameterBase(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public enum DisplayIndicationParameterStates
    {
        None,
        ErrorDetails,
        Indicator,
        IndicatorWithTag,
        IndicatorWithUnit
    }

    /// <summary>
    /// One state per indication, raw value taken from the enum number.
    /// </summary>
    protected internal static List<DeviceState> GetDisplayIndicationStates()
    {
        return
        [
            new DeviceState((int)DisplayIndicationParameterStates.None, DisplayIndicationParameterStates.None),
            new DeviceState((int)DisplayIndicationParameterStates.ErrorDetails, DisplayIndicationParameterStates.ErrorDetails, "Error details"),
            new DeviceState((int)DisplayIndicationParameterStates.Indicator, DisplayIndicationParameterStates.Indicator),
            new DeviceState((int)DisplayIndicationParameterStates.IndicatorWithTag, DisplayIndicationParameterStates.IndicatorWithTag),
            new DeviceState((int)DisplayIndicationParameterStates.IndicatorWithUnit, DisplayIndicationParameterStates.IndicatorWithUnit)
        ];
    }
}
