/*
 * State parameter for the teach mode (disabled, single point, window or two point), plus a
 * combined two-point-or-window query.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching
{
    public interface ITeachModeParameter : IStateParameter
{
    bool IsDisabled();

    bool SinglePointIsActive();

    bool WindowIsActive();

    bool TwoPointIsActive();

    bool TwoPointOrWindowIsActive();
}
}
