using System.Linq;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    /// <summary>
    /// Port view over one master port; every read and write goes to the shared MasterApi under this
    /// port's index. The master reports no port mode, so Mode stays at its default.
    /// </summary>
    public class PortApi : PortApiBase
    {
        private readonly MasterApi _master;

        public PortApi(MasterApi master, int portIndex)
        {
            _master = master;
            PortIndex = portIndex;
        }

        public override int PortIndex { get; }

        /// <summary>
        /// Read from the master's image on each access; the setter discards assignments.
        /// </summary>
        public override OperationalState OperationalState
        {
            get => _master.GetOperationalState(PortIndex);
            protected set { }
        }

        public override Common.Devices.IoLink.ProcessData GetProcessDataIn()
        {
            var (data, valid) = _master.GetProcessData(PortIndex);
            return new Common.Devices.IoLink.ProcessData(data.Take(PdiByteCount).ToArray(), valid);
        }

        public override Common.Devices.IoLink.ProcessData GetProcessDataOut()
        {
            return new Common.Devices.IoLink.ProcessData(_master.GetProcessDataOut(PortIndex).Take(PdoByteCount).ToArray(), true);
        }

        public override void SetProcessDataOut(byte[] data)
        {
            _master.SetProcessData(PortIndex, data);
        }

        public override byte[] ReadParameter(int index, int subIndex, int size)
        {
            return _master.ReadParameter(PortIndex, index, subIndex, size);
        }

        public override void WriteParameter(int index, int subIndex, byte[] value)
        {
            _master.WriteParameter(PortIndex, index, subIndex, value);
        }

        protected override void SetDeviceOperational(DeviceInfo deviceInfo)
        {
        }
    }
}
