/*
 * Implements the IO-Link port API with path-based getdata and getdatamulti requests, building
 * /iolinkmaster/port[n]/iolinkdevice paths for status, pdin and pdout and passing them to the
 * wrapped IoTApi. Single-port reads look for a value entry and throw ProtocolException when it is
 * missing or of the wrong type. Multi-port reads instead return one entry per port found in the
 * reply, keep each path's return code, and leave State or Data unset when that code is not Ok.
 * Parameters go through the acyclic calls, while port modes, master info and the combined poll
 * throw NotSupportedException.
 */
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    /// <summary>
    /// Uses getdata and getdatamulti requests on the /iolinkmaster paths of io-link api
    /// </summary>
    [Obsolete]
    public class IoTIoLinkApiUsingGetDataMulti : IIoTIoLinkApi
    {
        /// <summary>
        /// Every read and write in this class goes through this one IoTApi instance.
        /// </summary>
        private readonly IoTApi _api;

        public IoTIoLinkApiUsingGetDataMulti(IoTApi api)
        {
            _api = api;
        }

        public DeviceState GetDeviceState(int portId)
        {
            GetDataResponse response = _api.GetData($"/iolinkmaster/port[{portId}]/iolinkdevice/status");

            // The reply's return code is not checked here; success depends only on a value of the
            // expected type being present, and the code is then copied into the result.
            if (response.Data.ContainsKey("value"))
            {
                // A value that is not a boxed long, such as a string or a double, fails this
                // pattern and leads to the exception below.
                if (response.Data["value"] is long state)
                {
                    return new DeviceState
                    {
                        PortId = portId,
                        State = (PortState)state,
                        ReturnCode = (ReturnCode)response.Code
                    };
                }
            }

            // The message shows the number and its enum name, for example "Error in request: 530
            // (RequestedDataInvalid)"; a code with no enum member prints its number twice.
            throw new ProtocolException($"Error in request: {response.Code} ({(ReturnCode)response.Code})");
        }


        public DeviceState[] GetDeviceStates(int[] portIds)
        {
            // The reply is keyed by path string, so the lookup below must rebuild exactly the same
            // text for each port.
            string[] paths = portIds.Select(portId => $"/iolinkmaster/port[{portId}]/iolinkdevice/status").ToArray();
            GetDataMultiResponse response = _api.GetDataMulti(paths);

            List<DeviceState> deviceStates = new List<DeviceState>();
            // Ports missing from the reply are skipped, so the result can be shorter than portIds
            // and is not index-aligned with it; a duplicated port id gives duplicated entries,
            // because each pass reads the same key.
            foreach (int portId in portIds)
            {
                if (response.Data.ContainsKey($"/iolinkmaster/port[{portId}]/iolinkdevice/status"))
                {
                    ResponseData data = response.Data[$"/iolinkmaster/port[{portId}]/iolinkdevice/status"];
                    DeviceState deviceState = new DeviceState
                    {
                        PortId = portId,
                        ReturnCode = (ReturnCode)data.Code
                    };

                    // A non-Ok code, for example 531, still yields an entry with ReturnCode
                    // IoLinkError, but State is left unset.
                    if (data.Code == (int)ReturnCode.Ok)
                    {
                        // When the code is Ok but the data is not a long, State is also left unset
                        // instead of throwing.
                        if (data.Data is long state)
                        {
                            deviceState.State = (PortState)state;
                        }
                    }

                    deviceStates.Add(deviceState);
                }
            }

            return deviceStates.ToArray();
        }


        public ProcessData GetProcessData(int portId)
        {
            GetDataResponse response = _api.GetData($"/iolinkmaster/port[{portId}]/iolinkdevice/pdin");

            // This follows the same pattern as GetDeviceState, but the value must be a string,
            // which Helper.StringToBytes turns into the byte array.
            if (response.Data.ContainsKey("value"))
            {
                // The as operator gives null for any non-string value, which falls through to the
                // exception.
                string data = response.Data["value"] as string;
                if (data != null)
                {
                    return new ProcessData
                    {
                        PortId = portId,
                        ReturnCode = (ReturnCode)response.Code,
                        Data = Helper.StringToBytes(data)
                    };
                }
            }

            throw new ProtocolException($"Error in request: {response.Code} ({(ReturnCode)response.Code})");
        }

        /// <summary>
        /// This mirrors GetDeviceStates for the pdin paths, with the same skipping of missing ports
        /// and the same lack of index alignment.
        /// </summary>
        public ProcessData[] GetProcessDatas(int[] portIds)
        {
            string[] paths = portIds.Select(portId => $"/iolinkmaster/port[{portId}]/iolinkdevice/pdin").ToArray();
            GetDataMultiResponse response = _api.GetDataMulti(paths);

            List<ProcessData> processDataList = new List<ProcessData>();
            foreach (int portId in portIds)
            {
                if (response.Data.ContainsKey($"/iolinkmaster/port[{portId}]/iolinkdevice/pdin"))
                {
                    ResponseData data = response.Data[$"/iolinkmaster/port[{portId}]/iolinkdevice/pdin"];
                    ProcessData processData = new ProcessData
                    {
                        PortId = portId,
                        ReturnCode = (ReturnCode)data.Code,
                    };

                    if (data.Code == (int)ReturnCode.Ok)
                    {
                        // Data stays null when the code is not Ok or the value is not a string, so
                        // callers must check ReturnCode before using Data.
                        if (data.Data is string stringData)
                        {
                            processData.Data = Helper.StringToBytes(stringData);
                        }
                    }

                    processDataList.Add(processData);
                }
            }

            return processDataList.ToArray();
        }

        /// <summary>
        /// Output data is written to the pdout path with a set-data call, and no reply is inspected
        /// here.
        /// </summary>
        public void SetProcessData(int portId, byte[] data)
        {
            string path = $"/iolinkmaster/port[{portId}]/iolinkdevice/pdout";
            _api.SetData(path, data);
        }

        /// <summary>
        /// Parameters bypass the path API and go straight to the acyclic read with the same port,
        /// index and subindex.
        /// </summary>
        public byte[] GetParameter(int portId, int index, int subindex)
        {
            return _api.IolReadACyclic(portId, index, subindex);
        }


        public void SetParameter(int portId, int index, int subindex, byte[] value)
        {
            _api.IolWriteACyclic(portId, index, subindex, value);
        }

        /// <summary>
        /// Port modes, master info and the combined poll have no getdata-based form in this class,
        /// so callers receive NotSupportedException.
        /// </summary>
        public PortMode[] GetPortModes(int[] portIds)
        {
            throw new NotSupportedException();
        }

        public PortMode GetPortMode(int portId)
        {
            throw new NotSupportedException();
        }

        public IMasterInfo GetMasterInfo()
        {
            throw new NotSupportedException();
        }

        public bool GetDeviceStatesAndProcessData(int[] portIdsPdi, int[] portIdsPdo, int[] portIdsState, int eventCheck, out DeviceState[] deviceStates, out ProcessData[] pdis, out ProcessData[] pdos, out IoLinkEvent @event)
        {
            throw new NotSupportedException();
        }
    }
}
