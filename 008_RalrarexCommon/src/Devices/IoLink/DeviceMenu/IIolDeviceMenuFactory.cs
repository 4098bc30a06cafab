using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.IoLink;

namespace Ralrarex.Common.Devices.IoLink.DeviceMenu;

/// <summary>
/// Builds the menus of an IO-Link device from its IODD: for a connected sensor, or from the IODD
/// alone (offline preview).
/// </summary>
public interface IIolDeviceMenuFactory : IDeviceMenuFactory, IDeviceMenuFromDescriptionFactory<Iodd>
{
}
