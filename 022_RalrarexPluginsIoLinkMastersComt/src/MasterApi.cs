/*
 * Exposes an eight-port IO-Link master through a Modbus API. Initialize creates ports 1 to 8, each
 * with a DeviceImage cache and a polling registration, and then reads the master info. CyclicTask
 * is called from outside. It asks the PollingCoordinator whether any port is due and, if so, reads
 * input data for all ports in two block reads, then updates the images and the ports. Getters such
 * as GetProcessData and GetOperationalState answer from the cached images, while parameter access
 * and output writes go straight to the Modbus API. Initialize must run before the image-backed
 * getters are used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Utils;
using NModbus;
using OperationalState = Ralrarex.Common.Devices.IoLink.OperationalState;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    public class MasterApi : IIoLinkMasterApi
    {
        private readonly IModbusApi _api;
        private readonly IMasterInfoReader _masterInfoReader;
        /// <summary>
        /// Keyed by 1-based port index and filled only in Initialize.
        /// </summary>
        private readonly Dictionary<int, DeviceImage> _deviceImages = new Dictionary<int, DeviceImage>();
        /// <summary>
        /// Holds the polling rate of each port and reports which ports are due at a given tick
        /// count.
        /// </summary>
        private readonly PollingCoordinator _pollingCoordinator = new PollingCoordinator();
        /// <summary>
        /// Kept in index order. The list is searched by PortIndex when a state or input data
        /// changes.
        /// </summary>
        private readonly List<PortApi> _ports = new List<PortApi>();

        public MasterApi(IModbusApi api, IMasterInfoReader masterInfoReader)
        {
            _api = api;
            _masterInfoReader = masterInfoReader;
        }

        public int SamplePerSecond { get; set; }

        public string PluginUniqueName => Plugin.StaticPluginUniqueName;

        public IMasterInfo MasterInfo { get; private set; }

        public IEnumerable<IPortApi> PortApis => _ports;

        public ConnectionInfo ConnectionInfo { get; private set; }

        /// <summary>
        /// Disposes only the Modbus API. DeviceConnection closes the TCP socket separately.
        /// </summary>
        public void Dispose()
        {
            _api?.Dispose();
        }

        public void CyclicTask()
        {
            UpdateProcessData();
        }

        public void Initialize(string ip)
        {
            ConnectionInfo = new ConnectionInfo(ConnectionType.Ethernet, ip);

            for (var i = 1; i <= 8; i++)
            {
                var port = new PortApi(this, i);
                _ports.Add(port);
                _deviceImages.Add(i, new DeviceImage());
                // Each port is registered with the rate 250, which is passed to
                // PollingCoordinator.Initialize; that class defines the unit.
                EnableProcessDataPolling(i, 250);
            }

            // Runs after all ports exist. With MasterInfoReader this is an HTTP request that can
            // block Initialize for up to its 15-second timeout.
            MasterInfo = _masterInfoReader.ReadMasterInfo(ip);
            SamplePerSecond = 10;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an index that was not created in Initialize, whereas
        /// GetProcessDataOut and GetOperationalState fall back to defaults.
        /// </summary>
        public (byte[] data, bool valid) GetProcessData(int portIndex)
        {
            return (_deviceImages[portIndex].ProcessDataIn, _deviceImages[portIndex].ProcessDataInValid);
        }

        /// <summary>
        /// For an unknown port, returns a new 32-byte zero array instead of throwing.
        /// </summary>
        public byte[] GetProcessDataOut(int portIndex)
        {
            if (!_deviceImages.ContainsKey(portIndex))
            {
                var dataImage = new DeviceImage();
                return dataImage.ProcessDataOut;
            }
            var data = _deviceImages[portIndex].ProcessDataOut;
            return data;
        }

        /// <summary>
        /// Writes to the device first, so the cache changes only if the write does not throw. The
        /// caller's array is stored by reference, not copied.
        /// </summary>
        public void SetProcessData(int portIndex, byte[] data)
        {
            _api.WriteProcessDataOut(portIndex, data);
            if (_deviceImages.ContainsKey(portIndex))
                _deviceImages[portIndex].ProcessDataOut = data;
        }

        public void EnableProcessDataPolling(int portIndex, int pollingRate)
        {
            _pollingCoordinator.Initialize(portIndex, pollingRate);
        }

        /// <summary>
        /// Reports the validity cached by the last poll. Like GetProcessData, it throws for an
        /// unknown port index.
        /// </summary>
        public bool HasPdiData(int portIndex)
        {
            return _deviceImages[portIndex].ProcessDataInValid;
        }

        public OperationalState GetOperationalState(int portIndex)
        {
            if (!_deviceImages.ContainsKey(portIndex))
            {
                return OperationalState.Unknown;
            }
            return _deviceImages[portIndex].OperationalState;
        }

        public byte[] ReadParameter(int portIndex, int index, int subIndex, int size)
        {
            return _api.GetParameter(portIndex, index, subIndex, size);
        }

        public void WriteParameter(int portIndex, int index, int subindex, byte[] value)
        {
            _api.SetParameter(portIndex, index, subindex, value);
        }

        private void UpdateProcessData()
        {
            // Passes the current local time in ticks (100 ns units) to find the ports that are
            // due.
            var portIndices = _pollingCoordinator.GetIndicesToPoll(DateTime.Now.Ticks).ToList();
            var any = portIndices.Any();

            // If at least one port is due, all eight ports are read and updated: ports 1 to 4
            // first, then 5 to 8.
            if (any)
            {
                var pdis = _api.ReadProcessData1To4();
                UpdatePorts(1, pdis);

                var pdisH = _api.ReadProcessData5To8();
                UpdatePorts(5, pdisH);
            }
        }

        /// <summary>
        /// Maps pdis[i] to port firstPortIndex + i. For example, firstPortIndex 5 and i 2 give port
        /// 7.
        /// </summary>
        private void UpdatePorts(int firstPortIndex, ProcessData[] pdis)
        {
            for (int i = 0; i < pdis.Length; i++)
            {
                var portIndex = firstPortIndex + i;
                var pdi = pdis[i];
                var state = ConvertToState(pdi.State);
                // Validity is copied on every cycle, even when the state has not changed.
                _deviceImages[portIndex].ProcessDataInValid = pdi.IsPdiValid;
                // update the operational state of the port
                if (_deviceImages[portIndex].OperationalState != state)
                {
                    // Ports in a mode other than IoLink or SioInOut let UpdateState decide the
                    // cached state.
                    var port = _ports.FirstOrDefault(p => p.PortIndex == portIndex);

                    // use the state from port to check if it is stable, otherwise keep the state
                    if (port != null && port.Mode != Mode.IoLink &&
                        port.Mode != Mode.SioInOut)
                    {
                        // In other modes the cached state changes through the port; in Iolink
                        // or DioCq mode it takes the read state directly.
                        _deviceImages[portIndex].OperationalState = port.UpdateState(state);
                    }
                    else
                    {
                        // Reached in IoLink or SioInOut mode, or when no port has this index.
                        _deviceImages[portIndex].OperationalState = state;
                    }

                    // update process data out when operational
                    if (state == OperationalState.Operational)
                    {
                        // Output data is read back from the device only on a change into
                        // Operational, not on every cycle.
                        _deviceImages[portIndex].ProcessDataOut = _api.ReadProcessDataOut(portIndex);
                    }
                }

                // update image
                _deviceImages[portIndex].ProcessDataIn = pdi.Pdi;

                // when operational update PDI of the port
                if (state == OperationalState.Operational)
                {
                    // Input is pushed to the port object only while the port is Operational. In
                    // other states only the image's ProcessDataIn is refreshed.
                    var port = _ports.FirstOrDefault(p => p.PortIndex == portIndex);
                    port?.UpdateProcessData(pdi.Pdi, pdi.IsPdiValid);
                }
            }
        }

        /// <summary>
        /// Operational and Error map one-to-one; every other DeviceState becomes Unknown.
        /// </summary>
        private OperationalState ConvertToState(DeviceState state)
        {
            return state == DeviceState.Operational ? OperationalState.Operational :
                state == DeviceState.Error ? OperationalState.Error : OperationalState.Unknown;
        }
    }
}
