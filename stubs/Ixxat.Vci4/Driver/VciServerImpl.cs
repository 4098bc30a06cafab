// Stands in for the Ixxat VCI4 driver (vcinet.x64.dll), a device: the adapters plugged in are the
// names listed, comma-separated, in the environment variable IXXAT_VCI4_STUB_ADAPTERS (none when it
// is unset); an adapter's id is "HW" and its place in that list. Every adapter has one CAN line,
// and all lines are on one bus: a frame written on a started line reaches each channel of every
// other line started at the same bit rate, and comes back to its own channels when self reception
// is asked; with no such line the sender gets an acknowledge error frame and an error-limit status
// frame. The device list is read again every quarter second while an event is assigned to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ixxat.Vci4.Bal;
using Ixxat.Vci4.Bal.Can;

namespace Ixxat.Vci4
{
    public sealed class VciServerImpl : IVciServer, IVciDeviceManager, IMessageFactory
    {
        public const string AdaptersVariable = "IXXAT_VCI4_STUB_ADAPTERS";

        private static readonly VciServerImpl Server = new VciServerImpl();

        private readonly Dictionary<string, Adapter> _adapters = new Dictionary<string, Adapter>();

        internal CanBus Bus { get; } = new CanBus();

        public IVciDeviceManager DeviceManager => this;

        public IMessageFactory MsgFactory => this;

        public static IVciServer Instance()
        {
            return Server;
        }

        public IVciDeviceList GetDeviceList()
        {
            return new DeviceList(this);
        }

        public object CreateMsg(Type messageType)
        {
            if (messageType != typeof(ICanMessage))
            {
                throw new NotSupportedException(messageType.Name);
            }

            return new CanMessage();
        }

        /// <summary>
        /// The adapters the setting lists now; an adapter listed again is the same object.
        /// </summary>
        internal List<Adapter> GetAdapters()
        {
            var names = (Environment.GetEnvironmentVariable(AdaptersVariable) ?? string.Empty)
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            lock (_adapters)
            {
                return names.Select((name, i) =>
                {
                    var id = $"HW{i + 1:D6}";
                    if (!_adapters.TryGetValue(id + name, out var adapter))
                    {
                        adapter = new Adapter(this, name, id);
                        _adapters.Add(id + name, adapter);
                    }

                    return adapter;
                }).ToList();
            }
        }
    }

    internal sealed class DeviceList : IVciDeviceList
    {
        private readonly VciServerImpl _server;
        private Timer _timer;
        private string _seen;

        public DeviceList(VciServerImpl server)
        {
            _server = server;
        }

        public void AssignEvent(AutoResetEvent changed)
        {
            _seen = Describe();
            _timer = new Timer(_ =>
            {
                var now = Describe();
                if (now != _seen)
                {
                    _seen = now;
                    changed.Set();
                }
            }, null, 250, 250);
        }

        public IEnumerator GetEnumerator()
        {
            return _server.GetAdapters().GetEnumerator();
        }

        public void Dispose()
        {
            _timer?.Dispose();
        }

        private string Describe()
        {
            return string.Join(",", _server.GetAdapters().Select(a => a.UniqueHardwareId));
        }
    }

    internal sealed class Adapter : IVciDevice
    {
        public Adapter(VciServerImpl server, string description, string id)
        {
            Description = description;
            UniqueHardwareId = id;
            Line = new CanLine(server.Bus);
        }

        public string Description { get; }

        public string Manufacturer => "Ixxat VCI4 stand-in";

        public object UniqueHardwareId { get; }

        public Version HardwareVersion { get; } = new Version(1, 0);

        public Version DriverVersion { get; } = new Version(4, 0);

        internal CanLine Line { get; }

        public Bal.IBalObject OpenBusAccessLayer()
        {
            return new BusAccessLayer(this);
        }

        public void Dispose()
        {
        }
    }

    internal sealed class BusAccessLayer : Bal.IBalObject
    {
        private readonly Adapter _adapter;

        public BusAccessLayer(Adapter adapter)
        {
            _adapter = adapter;
        }

        public object OpenSocket(int busNumber, Type socketType)
        {
            if (busNumber != 0)
            {
                throw new VciException($"The adapter has no CAN line {busNumber}.");
            }

            if (socketType == typeof(ICanChannel))
            {
                return new CanChannel(_adapter.Line);
            }

            if (socketType == typeof(ICanControl))
            {
                return new CanControl(_adapter.Line);
            }

            throw new VciException($"No socket of type {socketType.Name}.");
        }

        public void Dispose()
        {
        }
    }
}
