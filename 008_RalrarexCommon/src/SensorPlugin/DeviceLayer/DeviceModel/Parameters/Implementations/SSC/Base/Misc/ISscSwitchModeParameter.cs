/*
 * Declares a long-valued switch-mode parameter. It returns three groupings of Enum state flags:
 * states with two points, states with one point, and every state except disabled. It also has
 * active and disabled checks.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

public interface ISscSwitchModeParameter : ILongParameter
{
    IEnumerable<Enum> GetStatesWhereTwoPointsAreSupported();
    IEnumerable<Enum> GetStatesWhereOnlyOnePointIsSupported();
    IEnumerable<Enum> GetEachStateExceptDisabled();

    bool IsActive();
    bool IsDisabled();
}
