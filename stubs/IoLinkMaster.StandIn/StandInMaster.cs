// Stands in for an IO-Link master (a device): the master plugins 019-025 reach real ones over USB,
// Ethernet or the TMG server. Each port holds the device on it: the parameters written to it by
// index and subindex, the process data out written to it, the process data in and the events the
// device side sends. Nothing is canned; what is read is what was written.
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;

namespace IoLinkMaster.StandIn
{
    public partial class StandInMaster : IDeviceApi
    {
        public StandInMaster(string name, int portCount)
        {
            Name = name;
            Ports = Enumerable.Range(1, portCount).Select(i => new StandInPort(i)).ToList();
        }

        public string Name { get; }
        public string PluginUniqueName => "StandIn_" + Name;
        public IReadOnlyList<StandInPort> Ports { get; }
    }

    public partial class StandInPort : PortApiBase
    {
        private const int IndexNotAvailable = 0x8011;

        private readonly Dictionary<(int, int), byte[]> _parameters = new Dictionary<(int, int), byte[]>();
        private readonly Queue<Event> _events = new Queue<Event>();
        private ProcessData _processDataIn = new ProcessData(new byte[0], false);
        private byte[] _processDataOut = new byte[0];

        public StandInPort(int portIndex)
        {
            PortIndex = portIndex;
            Mode = Mode.IoLink;
        }

        public override int PortIndex { get; }
        public override OperationalState OperationalState { get; protected set; } = OperationalState.NotConnected;

        #region Master side (what the program calls)
        public override ProcessData GetProcessDataIn() => _processDataIn;

        public override ProcessData GetProcessDataOut() => new ProcessData(_processDataOut, true);

        public override void SetProcessDataOut(byte[] data) => _processDataOut = data.ToArray();

        /// <summary>
        /// A subindex never written answers as the device would: ErrorType 0x8011, index not
        /// available.
        /// </summary>
        public override byte[] ReadParameter(int index, int subIndex, int size)
        {
            if (_parameters.TryGetValue((index, subIndex), out var value))
            {
                return value.ToArray();
            }

            throw CommunicationErrorHandler.CreateException(IndexNotAvailable);
        }

        public override void WriteParameter(int index, int subIndex, byte[] value) => _parameters[(index, subIndex)] = value.ToArray();

        public IEnumerable<Event> GetEvents()
        {
            var events = _events.ToList();
            _events.Clear();
            return events;
        }

        protected override void SetDeviceOperational(DeviceInfo deviceInfo)
        {
        }
        #endregion

        #region Device side (what the device on the port does)
        /// <summary>
        /// The device starts up: its direct parameter page (index 0) must have been written.
        /// </summary>
        public void Connect()
        {
            OperationalState = UpdateState(OperationalState.Operate);
        }

        public void Disconnect()
        {
            OperationalState = UpdateState(OperationalState.NoDevice);
        }

        public void SendProcessDataIn(byte[] data, bool valid = true)
        {
            _processDataIn = new ProcessData(data.ToArray(), valid);
            UpdateProcessData(_processDataIn.Data, valid);
        }

        public void SendEvent(EventMode mode, EventType type, int code)
        {
            var @event = new Event(mode, EventInstance.Application, type, code, DateTime.Now);
            _events.Enqueue(@event);
            OnEventSent(@event);
        }

        partial void OnEventSent(Event @event);
        #endregion
    }
}
