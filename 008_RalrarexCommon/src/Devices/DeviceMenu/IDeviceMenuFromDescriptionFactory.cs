/*
 * Builds a user menu from a description of generic type TDescription.
 */
namespace Ralrarex.Common.Devices.DeviceMenu;

public interface IDeviceMenuFromDescriptionFactory<TDescription>
{
    DeviceUserMenu CreateMenu(TDescription description);
}
