using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    /// <summary>
    /// Reads the identity of the master at the given IP address.
    /// </summary>
    public interface IMasterInfoReader
    {
        MasterInfo ReadMasterInfo(string ip);
    }
}
