using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// An IO-Link master device with its ports; it is connected and disconnected as a whole.
    /// </summary>
    public interface IIoLinkMaster : IDevice
    {
        event EventHandler<IoLinkMasterStateChangedEventArgs> StateChanged;

        IMasterInfo MasterInfo { get; }

        /// <summary>
        /// The extensions of the master's API (such as its authentication), once connected.
        /// </summary>
        IEnumerable<Interfaces.IApiExtension> Extensions { get; }
        IDeviceConnectionParameters ConnectionParameters { get; }
        IEnumerable<IIoLinkPort> Ports { get; }
        string PluginName { get; }
        IoLinkMasterState State { get; }
        bool Connected { get; }

        Task Connect();
        Task Disconnect();
    }
}
