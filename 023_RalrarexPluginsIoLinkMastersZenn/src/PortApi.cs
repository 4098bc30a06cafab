/*
 * Exposes one port of a master as a PortApiBase. Nearly every call is forwarded to the shared
 * MasterApi using this port's index, and the port's mode is set once from the PortMode reported
 * when it is created. Process data returned to callers is cut to the configured byte counts.
 * Parameter and output failures other than IoLinkException and IoLinkMasterCommunicationException
 * are wrapped through CommunicationErrorHandler with the method name. Events reach subscribers
 * through EventOccured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.ErrorHandling;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Logging;
using Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol;
using ProcessData = Ralrarex.Common.Devices.IoLink.ProcessData;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra
{
    public class PortApi : PortApiBase, ISupportEvents
    {
        private readonly MasterApi _master;

        /// <summary>
        /// The port index is handed to the master for polling with an argument of 100 right away,
        /// so polling starts as soon as the port object exists.
        /// </summary>
        public PortApi(MasterApi master, int portIndex, PortMode portMode)
        {
            _master = master;
            InitPortMode(portMode);
            PortIndex = portIndex;
            _master.EnableProcessDataPolling(portIndex, 100);
        }

        /// <summary>
        /// Maps the four known port modes onto the Mode values of the base class. Any other value
        /// leaves Mode unchanged.
        /// </summary>
        private void InitPortMode(PortMode portMode)
        {
            switch (portMode)
            {
                case PortMode.Disabled:
                    Mode = Mode.Deactivated;
                    break;
                case PortMode.DigitalIn:
                    Mode = Mode.SioInput;
                    break;
                case PortMode.DigitalOut:
                    Mode = Mode.SioOutput;
                    break;
                case PortMode.IoLink:
                    Mode = Mode.IoLink;
                    break;
            }
        }

        public override int PortIndex { get; }

        #region Overrides of PortApiBase

        /// <summary>
        /// Read from the master on every get; values assigned through the setter are discarded.
        /// </summary>
        public override OperationalState OperationalState
        {
            get => _master.GetOperationalState(PortIndex);
            protected set { }
        }

        #endregion

        #region Implementation of ISupportEvents

        public event EventHandler<EventOccuredEventArgs> EventsOccured;

        /// <summary>
        /// Events are kept by the master per port and fetched by this port's index.
        /// </summary>
        public IEnumerable<Event> GetEvents()
        {
            return _master.GetEvents(PortIndex);
        }

        #endregion

        #region Overrides of PortApiBase

        /// <summary>
        /// The master returns the bytes and a validity flag as a pair. The bytes are cut to
        /// PdiByteCount, so 8 bytes with a count of 2 keep the first 2.
        /// </summary>
        public override ProcessData GetProcessDataIn()
        {
            var stateData = _master.GetProcessDataIn(PortIndex);
            byte[] data = stateData.Item1;
            bool valid = stateData.Item2;
            return new ProcessData(data.Take(PdiByteCount).ToArray(), valid);
        }

        /// <summary>
        /// Output data is always marked valid and cut to PdoByteCount.
        /// </summary>
        public override ProcessData GetProcessDataOut()
        {
            var processData = _master.GetProcessDataOut(PortIndex);

            return new ProcessData(processData.Take(PdoByteCount).ToArray(), true);
        }

        /// <summary>
        /// The two IO-Link exception types pass through unchanged, and any other exception is
        /// wrapped with the method name.
        /// </summary>
        public override void SetProcessDataOut(byte[] data)
        {
            try
            {
                _master.SetProcessData(PortIndex, data);
            }
            catch (IoLinkException)
            {
                throw;
            }
            catch (IoLinkMasterCommunicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw CommunicationErrorHandler.CreateExceptionForMethod(nameof(SetProcessDataOut), ex);
            }
        }

        /// <summary>
        /// The parameter bytes come back as the master returns them, not cut to any length.
        /// </summary>
        public override byte[] ReadParameter(int index, int subIndex, int size)
        {
            try
            {
                byte[] response = _master.ReadParameter(PortIndex, index, subIndex);
                return response;
            }
            catch (IoLinkException)
            {
                throw;
            }
            catch (IoLinkMasterCommunicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw CommunicationErrorHandler.CreateExceptionForMethod(nameof(ReadParameter), ex);
            }
        }

        public override void WriteParameter(int index, int subIndex, byte[] value)
        {
            try
            {
                _master.WriteParameter(PortIndex, index, subIndex, value);
            }
            catch (IoLinkException)
            {
                throw;
            }
            catch (IoLinkMasterCommunicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw CommunicationErrorHandler.CreateExceptionForMethod(nameof(WriteParameter), ex);
            }
        }

        #endregion

        /// <summary>
        /// Raises EventsOccured for one event; with no subscribers nothing happens.
        /// </summary>
        public void EventOccured(Event @event)
        {
            EventsOccured?.Invoke(this, new EventOccuredEventArgs(@event));
        }

        protected override void SetDeviceOperational(DeviceInfo deviceInfo)
        {
        }
    }
}
