/*
 * API surface for an IO-Link master and its ports. The master API gives identity through
 * IMasterInfo, connection info, a sequence of port APIs and a cyclic task, while extensions are
 * exposed through a separate interface. Each port reports its index, mode and operational state,
 * raises state and process data change events, reads input and output process data, writes output
 * process data as bytes, and reads or writes parameters as byte arrays addressed by index and
 * subindex.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    public interface IIoLinkApiExtensions
    {
        IEnumerable<IApiExtension> Extensions { get; }
    }

    public interface IIoLinkMasterApi : IDeviceApi
    {
        IMasterInfo MasterInfo { get; }

        IEnumerable<IPortApi> PortApis { get; }

        ConnectionInfo ConnectionInfo { get; }

        void CyclicTask();
    }

    public interface IMasterInfo
    {
        string MasterType { get; }
        string Name { get; }
        string Version { get; }
        string SerialNumber { get; }
        string Identifier { get; }
        string ImageResourceUri { get; }
    }

    public interface IPortApi
    {
        event EventHandler<StateChangedEventArgs> StateChanged;
        event EventHandler<ProcessDataChangedEventArgs> ProcessDataChanged;

        int PortIndex { get; }
        Mode Mode { get; }
        OperationalState OperationalState { get; }

        ProcessData GetProcessDataIn();
        ProcessData GetProcessDataOut();

        void SetProcessDataOut(byte[] data);

        byte[] ReadParameter(int index, int subIndex, int size);
        void WriteParameter(int index, int subIndex, byte[] value);
    }
}
