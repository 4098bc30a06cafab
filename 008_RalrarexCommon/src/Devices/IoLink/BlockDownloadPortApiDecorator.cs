using System;
using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// The outermost port wrapper of a sensor with an IODD, through which a parameter block
    /// download (system commands written to V_SystemCommand between single writes) reaches the
    /// port. Its one caller shows no more than that: every call is passed to the wrapped port.
    /// </summary>
    public sealed class BlockDownloadPortApiDecorator : IPortApi, IDisposable
    {
        private readonly IPortApi _portApi;

        public BlockDownloadPortApiDecorator(IPortApi portApi, IEnumerable<DataItemBase> variables)
        {
            _portApi = portApi ?? throw new ArgumentNullException(nameof(portApi));
        }

        public event EventHandler<StateChangedEventArgs> StateChanged
        {
            add => _portApi.StateChanged += value;
            remove => _portApi.StateChanged -= value;
        }

        public event EventHandler<ProcessDataChangedEventArgs> ProcessDataChanged
        {
            add => _portApi.ProcessDataChanged += value;
            remove => _portApi.ProcessDataChanged -= value;
        }

        public int PortIndex => _portApi.PortIndex;
        public Mode Mode => _portApi.Mode;
        public OperationalState OperationalState => _portApi.OperationalState;

        public void Dispose()
        {
        }

        public ProcessData GetProcessDataIn() => _portApi.GetProcessDataIn();

        public ProcessData GetProcessDataOut() => _portApi.GetProcessDataOut();

        public void SetProcessDataOut(byte[] data) => _portApi.SetProcessDataOut(data);

        public byte[] ReadParameter(int index, int subIndex, int size) => _portApi.ReadParameter(index, subIndex, size);

        public void WriteParameter(int index, int subIndex, byte[] value) => _portApi.WriteParameter(index, subIndex, value);
    }
}
