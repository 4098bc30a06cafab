/*
 * Builds the user menu for a given sensor.
 */
namespace Ralrarex.Common.Devices.DeviceMenu;

public interface IDeviceMenuFactory
{
    DeviceUserMenu CreateMenu(ISensor sensor);
}
