/*
 * Identifies an acquisition source by port number and IO-Link master information.
 */
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Interfaces.Acquisition
{
    public interface IAcquisitorInfo
    {
        int PortId { get; }
        IMasterInfo MasterInfo { get; }
    }
}
