using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// An identity that carries the master info its plugin read (name, firmware version, serial number).
    /// </summary>
    public interface IHaveMasterInfo
    {
        IMasterInfo MasterInfo { get; }
    }
}
