/*
 * State parameter for Ssc switch mode that groups its states as enum values: two-point modes,
 * one-point modes, and every state except disabled.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc
{
    public interface ISscSwitchModeParameter : IStateParameter
{
    IEnumerable<Enum> GetStatesWhereTwoPointsAreSupported();

    IEnumerable<Enum> GetStatesWhereOnlyOnePointIsSupported();

    IEnumerable<Enum> GetEachStateExceptDisabled();
}
}
