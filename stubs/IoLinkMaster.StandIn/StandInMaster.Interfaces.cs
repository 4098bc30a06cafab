// Stands in for an IO-Link master (a device) and the connection the program reaches it through:
// the master, port and connection interfaces of Ralrarex.Common that the stand-in implements
// (see StandInMaster.cs).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace IoLinkMaster.StandIn
{
    public partial class StandInMaster : IIoLinkMasterApi, IMasterInfo
    {
        public IMasterInfo MasterInfo => this;
        public IEnumerable<IPortApi> PortApis => Ports;
        public ConnectionInfo ConnectionInfo => new ConnectionInfo(ConnectionType.Usb, "");
        public string MasterType => "StandIn";
        public string Version => "1.0";
        public string SerialNumber => Name;
        public string Identifier => Name;
        public string ImageResourceUri => null;

        public void CyclicTask()
        {
        }
    }

    public partial class StandInPort : ISupportEvents
    {
        public event EventHandler<EventOccuredEventArgs> EventsOccured;

        partial void OnEventSent(Event @event) => EventsOccured?.Invoke(this, new EventOccuredEventArgs(@event));
    }

    /// <summary>
    /// The connection through which the program reaches the master: its USB port, named like the
    /// master.
    /// </summary>
    public class StandInConnection : IIoLinkMasterConnection
    {
        private readonly StandInMaster _master;

        public StandInConnection(StandInMaster master)
        {
            _master = master;
        }

        public IDeviceConnectionParameters ConnectionParameters => new UsbComPortParameters { ComPort = _master.Name };

        public Task<IDeviceApi> ConnectAsync() => Task.FromResult<IDeviceApi>(_master);

        public Task DisconnectAsync() => Task.CompletedTask;
    }
}
