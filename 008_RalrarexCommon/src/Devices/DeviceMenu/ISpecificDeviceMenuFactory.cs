/*
 * Menu builder for particular sensors; IsFor decides whether CreateMenu applies.
 */
namespace Ralrarex.Common.Devices.DeviceMenu;

public interface ISpecificDeviceMenuFactory
{
    bool IsFor(ISensor sensor);
    DeviceUserMenu CreateMenu(ISensor sensor);
}
