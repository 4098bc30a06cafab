using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Identity class of an ioLinkMaster
    /// </summary>
    public class IoLinkMasterIdentity : Identity, IHaveMasterInfo
    {
        /// <summary>
        /// Identity of an ioLinkMaster
        /// </summary>
        public IoLinkMasterIdentity(IMasterInfo masterInfo)
            : base(masterInfo.Name, $"IOLMASTER_{masterInfo.Name}_{masterInfo.SerialNumber}")
        {
            // The unique id combines name and serial number. Example: name "M1", serial "42" gives
            // "IOLMASTER_M1_42".
            MasterInfo = masterInfo;
        }

        public IMasterInfo MasterInfo { get; }

    }

}
