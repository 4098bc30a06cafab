/*
 * Creates a port object from a master and its port API.
 */
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.IoLink;

public interface IIoLinkPortFactory
{
    IIoLinkPort Create(IIoLinkMaster ioLinkMaster, IPortApi portApi);
}
