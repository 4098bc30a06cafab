// Stands in for the Ixxat VCI4 driver's contract assembly (a device driver; not served): the
// server, device list and device interfaces of namespace Ixxat.Vci4, with only the members the
// Ixxat plugin calls.
using System;
using System.Collections;
using System.Threading;

namespace Ixxat.Vci4
{
    public interface IVciServer
    {
        IVciDeviceManager DeviceManager { get; }

        IMessageFactory MsgFactory { get; }
    }

    public interface IVciDeviceManager
    {
        IVciDeviceList GetDeviceList();
    }

    /// <summary>
    /// The adapters plugged in; the assigned event is signalled whenever one is added or removed.
    /// </summary>
    public interface IVciDeviceList : IEnumerable, IDisposable
    {
        void AssignEvent(AutoResetEvent changed);
    }

    public interface IVciDevice : IDisposable
    {
        string Description { get; }

        string Manufacturer { get; }

        object UniqueHardwareId { get; }

        Version HardwareVersion { get; }

        Version DriverVersion { get; }

        Bal.IBalObject OpenBusAccessLayer();
    }

    /// <summary>
    /// Creates a message of the given message interface type.
    /// </summary>
    public interface IMessageFactory
    {
        object CreateMsg(Type messageType);
    }
}

namespace Ixxat.Vci4.Bal
{
    /// <summary>
    /// Bus access layer of one adapter: opens a socket (a channel or its controller) on a line.
    /// </summary>
    public interface IBalObject : IDisposable
    {
        object OpenSocket(int busNumber, Type socketType);
    }

    public class VciException : Exception
    {
        public VciException(string message)
            : base(message)
        {
        }
    }
}
