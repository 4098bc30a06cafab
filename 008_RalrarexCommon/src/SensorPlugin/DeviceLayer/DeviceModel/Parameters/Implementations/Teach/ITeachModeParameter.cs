/*
 * Declares a teach-mode state parameter with boolean checks for disabled, single-point, window,
 * two-point and combined two-point-or-window modes.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

public interface ITeachModeParameter : IStateParameter
{
    bool IsDisabled();
    bool SinglePointIsActive();
    bool WindowIsActive();
    bool TwoPointIsActive();
    bool TwoPointOrWindowIsActive();
}
