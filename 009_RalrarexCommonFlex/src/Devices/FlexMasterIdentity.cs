using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Flex.Devices;

/// <summary>
/// Identity of a flex master: its name and the master info its plugin reads (serial number,
/// firmware version, image).
/// </summary>
public class FlexMasterIdentity : Identity, IHaveMasterInfo
{
    public FlexMasterIdentity(IMasterInfo masterInfo)
        : base(masterInfo.Name, $"FLEXMASTER_{masterInfo.Name}_{masterInfo.SerialNumber}")
    {
        MasterInfo = masterInfo;
    }

    public IMasterInfo MasterInfo { get; }
}
