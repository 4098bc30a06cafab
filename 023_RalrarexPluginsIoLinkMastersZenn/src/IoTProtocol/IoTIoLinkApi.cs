/*
 * Offers port-level IO-Link operations on top of IoTApi. Each port operation builds data-point
 * paths of the form /iolinkmaster/port[n]/..., and most hold a per-instance lock so that one
 * request sequence runs at a time. Replies are converted into PortMode, DeviceState, ProcessData
 * and IoLinkEvent values, with hex payloads decoded by Helper. Batch methods send every path in
 * one getdatamulti request, then look up each port's entry by rebuilding the exact same path
 * string. Ports the reply leaves out are skipped, so result arrays can be shorter than the input.
 * Create wires the HTTP transport, serializer, request handler and incrementing ids into a ready
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Newtonsoft.Json.Linq;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public class IoTIoLinkApi : IIoTIoLinkApi
    {
        private readonly IoTApi _api;
        /// <summary>
        /// Guards every locked method on this instance, so their request and reply pairs never
        /// interleave.
        /// </summary>
        private readonly object _lockObject = new object();

        public IoTIoLinkApi(IoTApi api)
        {
            _api = api;
        }

        /// <summary>
        /// Returns modes only for ports whose entry is present and not null. Position in the result
        /// therefore does not follow position in portIds once one is skipped.
        /// </summary>
        public PortMode[] GetPortModes(int[] portIds)
        {
            var modes = new List<PortMode>();
            lock (_lockObject)
            {
                // An empty portIds returns an empty array without sending a request.
                if (portIds.Any())
                {
                    GetDataMultiResponse response = _api.GetDataMulti(portIds.Select(portId => $"/iolinkmaster/port[{portId}]/mode").ToArray());
                    {
                        foreach (int portId in portIds)
                        {
                            if (response.Data.ContainsKey($"/iolinkmaster/port[{portId}]/mode"))
                            {
                                var data = response.Data[$"/iolinkmaster/port[{portId}]/mode"];
                                if (data != null)
                                {
                                    // Data is converted with Convert.ToInt32, so a numeric value
                                    // such as 3 becomes (PortMode)3.
                                    var mode = (PortMode)Convert.ToInt32(data.Data);
                                    modes.Add(mode);
                                }
                            }
                        }
                    }
                }
            }

            return modes.ToArray();
        }

        /// <summary>
        /// Returns the mode of one port, and throws ProtocolException when "value" is missing or
        /// not an integer.
        /// </summary>
        public PortMode GetPortMode(int portId)
        {
            var mode = PortMode.Disabled;
            lock (_lockObject)
            {
                GetDataResponse response = _api.GetData($"/iolinkmaster/port[{portId}]/mode");

                // Json.NET stores whole numbers in an object dictionary as long, so the value is
                // checked as long before being narrowed to int.
                if (response.Data.ContainsKey("value") && (response.Data["value"] is long))
                {
                    long value = (long)response.Data["value"];
                    mode = (PortMode)(int)value;
                }
                else
                {
                    throw new ProtocolException($@"Error in request: { response.Code} ({(ReturnCode)response.Code})");
                }
            }

            return mode;
        }

        /// <summary>
        /// Reads four device-info values and the identity into one MasterInfo. Any value that is
        /// missing or not a string keeps its default. A non-Ok reply to any of the five requests
        /// throws from IoTApi and ends the whole call.
        /// </summary>
        public IMasterInfo GetMasterInfo()
        {
            string vendor = "zennetra";
            string productCode = "ALxxxx";
            string swRevision = "0";
            string serial = "0";
            // With no identity name reported, each call gets a new random GUID string as the name.
            var name = Guid.NewGuid().ToString();

            lock (_lockObject)
            {
                var response = _api.GetData("/deviceinfo/productcode");
                if (response.Data.ContainsKey("value"))
                {
                    if (response.Data["value"] is string tmp)
                    {
                        productCode = tmp;
                    }
                }

                response = _api.GetData("/deviceinfo/vendor");
                if (response.Data.ContainsKey("value"))
                {
                    if (response.Data["value"] is string tmp)
                    {
                        vendor = tmp;
                    }
                }

                response = _api.GetData("/deviceinfo/swrevision");
                if (response.Data.ContainsKey("value"))
                {
                    if (response.Data["value"] is string tmp)
                    {
                        swRevision = tmp;
                    }
                }

                response = _api.GetData("/deviceinfo/serialnumber");
                if (response.Data.ContainsKey("value"))
                {
                    if (response.Data["value"] is string tmp)
                    {
                        serial = tmp;
                    }
                }

                // The name is read from the "name" field of the nested "iot" object in the
                // identity reply.
                response = _api.GetIdentity();
                if (response.Data.ContainsKey("iot"))
                {
                    if (response.Data["iot"] is JObject iotObj)
                    {
                        if (iotObj.ContainsKey("name"))
                        {
                            name = iotObj["name"].Value<string>();
                        }
                    }
                }
            }

            // Vendor and product code are joined with a space, so "acme" and "AL1" give "acme
            // AL1".
            return new MasterInfo(vendor + " " + productCode, swRevision, serial, name, "IOLINKMASTERTYPE_ZENNETRA_ALXX");
        }

        /// <summary>
        /// Throws ProtocolException unless the status "value" is an integer. The reply code is kept
        /// in ReturnCode.
        /// </summary>
        public DeviceState GetDeviceState(int portId)
        {
            var state = new DeviceState();
            lock (_lockObject)
            {
                GetDataResponse response = _api.GetData($"/iolinkmaster/port[{portId}]/iolinkdevice/status");

                if (response.Data.ContainsKey("value") && (response.Data["value"] is long))
                {
                    long value = (long)response.Data["value"];
                    state.PortId = portId;
                    state.State = (PortState)(int)value;
                    state.ReturnCode = (ReturnCode)response.Code;
                }
                else
                {
                    throw new ProtocolException($@"Error in request: { response.Code} ({(ReturnCode)response.Code})");
                }
            }

            return state;
        }

        /// <summary>
        /// Unlike GetPortModes, there is no empty check, so an empty portIds still sends a
        /// getdatamulti request with no paths.
        /// </summary>
        public DeviceState[] GetDeviceStates(int[] portIds)
        {
            var states = new List<DeviceState>();
            lock (_lockObject)
            {
                GetDataMultiResponse response = _api.GetDataMulti(portIds.Select(portId => $"/iolinkmaster/port[{portId}]/iolinkdevice/status").ToArray());
                {
                    foreach (int portId in portIds)
                    {
                        if (response.Data.ContainsKey($"/iolinkmaster/port[{portId}]/iolinkdevice/status"))
                        {
                            var data = response.Data[$"/iolinkmaster/port[{portId}]/iolinkdevice/status"];
                            if (data != null)
                            {
                                // A null status value counts as 0, and the code of each entry
                                // becomes that port's ReturnCode.
                                int value = Convert.ToInt32(data.Data ?? 0);
                                var returnCode = (ReturnCode)data.Code;
                                var state = new DeviceState { PortId = portId, State = (PortState)value, ReturnCode = returnCode };
                                states.Add(state);
                            }
                        }
                    }
                }
            }

            return states.ToArray();
        }

        /// <summary>
        /// Requires "value" to be a hex string, which is decoded into the input process data bytes.
        /// Otherwise it throws ProtocolException.
        /// </summary>
        public ProcessData GetProcessData(int portId)
        {
            var pd = new ProcessData();
            lock (_lockObject)
            {
                GetDataResponse response = _api.GetData($"/iolinkmaster/port[{portId}]/iolinkdevice/pdin");

                if (response.Data.ContainsKey("value") && response.Data["value"] is string tmp)
                {
                    pd.PortId = portId;
                    pd.ReturnCode = (ReturnCode)response.Code;
                    pd.Data = Helper.StringToBytes(tmp);
                }
                else
                {
                    throw new ProtocolException($@"Error in request: { response.Code} ({(ReturnCode)response.Code})");
                }
            }

            return pd;
        }

        /// <summary>
        /// Each port present in the reply gets a ProcessData entry, even when its code is not Ok.
        /// Only Ok entries with a string payload get decoded bytes.
        /// </summary>
        public ProcessData[] GetProcessDatas(int[] portIds)
        {
            var procDatas = new List<ProcessData>();
            lock (_lockObject)
            {
                GetDataMultiResponse response = _api.GetDataMulti(portIds.Select(portId => $"/iolinkmaster/port[{portId}]/iolinkdevice/pdin").ToArray());
                {
                    foreach (int portId in portIds)
                    {
                        if (response.Data.ContainsKey($"/iolinkmaster/port[{portId}]/iolinkdevice/pdin"))
                        {
                            var data = response.Data[$"/iolinkmaster/port[{portId}]/iolinkdevice/pdin"];
                            var pd = new ProcessData { PortId = portId, ReturnCode = (ReturnCode)data.Code };
                            if (data.Code == (int)ReturnCode.Ok)
                            {
                                var payload = data.Data as string;
                                if (payload != null)
                                {
                                    pd.Data = Helper.StringToBytes(payload);
                                }
                            }
                            procDatas.Add(pd);
                        }
                    }
                }
            }

            return procDatas.ToArray();
        }

        /// <summary>
        /// Writes the bytes as hex to the port's pdout data point. A non-Ok reply throws from
        /// IoTApi.
        /// </summary>
        public void SetProcessData(int portId, byte[] data)
        {
            lock (_lockObject)
            {
                string path = $"/iolinkmaster/port[{portId}]/iolinkdevice/pdout";
                _api.SetData(path, data);
            }
        }

        /// <summary>
        /// Reads by IO-Link index and subindex and returns the decoded bytes.
        /// </summary>
        public byte[] GetParameter(int portId, int index, int subIndex)
        {
            lock (_lockObject)
            {
                return _api.IolReadACyclic(portId, index, subIndex);
            }
        }

        public void SetParameter(int portId, int index, int subIndex, byte[] value)
        {
            lock (_lockObject)
            {
                _api.IolWriteACyclic(portId, index, subIndex, value);
            }
        }

        public bool GetDeviceStatesAndProcessData(int[] portIdsPdi, int[] portIdsPdo, int[] portIdsState, int eventCheckPort,
            out DeviceState[] deviceStates, out ProcessData[] pdis, out ProcessData[] pdos, out IoLinkEvent @event)
        {
            var pdiList = new List<ProcessData>();
            var pdoList = new List<ProcessData>();
            var deviceStateList = new List<DeviceState>();
            @event = null;

            GetDataMultiResponse response;
            lock (_lockObject)
            {
                // Paths are added in the order pdin, pdout, status, event. Parsing does not rely
                // on this order, because each entry is found by its path.
                var paths = new List<string>();

                paths.AddRange(portIdsPdi.Select(portId => $"/iolinkmaster/port[{portId}]/iolinkdevice/pdin"));
                paths.AddRange(portIdsPdo.Select(portId => $"/iolinkmaster/port[{portId}]/iolinkdevice/pdout"));
                paths.AddRange(portIdsState.Select(portId => $"/iolinkmaster/port[{portId}]/iolinkdevice/status"));
                paths.Add($"/iolinkmaster/port[{eventCheckPort}]/iolinkdevice/iolinkevent");

                // The lock spans both the request and all parsing, but the reply is read again
                // after the lock for its ErrorCode.
                response = _api.GetDataMulti(paths.ToArray());

                ProcessPortStates(portIdsState, response, deviceStateList);

                ProcessPdis(portIdsPdi, response, pdiList);

                ProcessPdos(portIdsPdo, response, pdoList);

                ProcessEvents(eventCheckPort, ref @event, response);
            }
            
            deviceStates = deviceStateList.ToArray();
            pdis = pdiList.ToArray();
            pdos = pdoList.ToArray();

            return string.IsNullOrEmpty(response.ErrorCode);
        }

        /// <summary>
        /// Reads back the output process data of one port, and throws ProtocolException unless
        /// "value" is a hex string.
        /// </summary>
        public ProcessData GetProcessDataOut(int portId)
        {
            GetDataResponse response = _api.GetData($"/iolinkmaster/port[{portId}]/iolinkdevice/pdout");
            if (response.Data.ContainsKey("value"))
            {
                if (response.Data["value"] is string tmp)
                {
                    return new ProcessData
                    {
                        PortId = portId,
                        ReturnCode = (ReturnCode)response.Code,
                        Data = Helper.StringToBytes(tmp)
                    };
                }
            }

            throw new ProtocolException($@"Error in request: { response.Code} ({(ReturnCode)response.Code})");
        }

        private void ProcessEvents(int eventCheckPort, ref IoLinkEvent @event, GetDataMultiResponse response)
        {
            if (response.Data.ContainsKey($"/iolinkmaster/port[{eventCheckPort}]/iolinkdevice/iolinkevent"))
            {
                var data = response.Data[$"/iolinkmaster/port[{eventCheckPort}]/iolinkdevice/iolinkevent"];
                if (data.Code == (int)ReturnCode.Ok)
                {
                    if (data.Data is string tmp)
                    {
                        byte[] bytes = Helper.StringToBytes(tmp);
                        @event = ProcessEvent(bytes);
                    }
                }
                else if (data.Code == (int)ReturnCode.ServiceNotAvailable)
                {
                    @event = null;
                }
                else
                {
                    @event = null;
                }
            }
        }

        /// <summary>
        /// Only a seven-byte payload gives an event; any other length gives null.
        /// </summary>
        private IoLinkEvent ProcessEvent(byte[] bytes)
        {
            if (bytes.Length == 7)
            {
                // Bytes 5 and 6 form a little-endian number: 0x10 and 0x18 give 0x1810.
                int detailCode = bytes[5] | (bytes[6] << 8);

                return new IoLinkEvent(bytes[1], bytes[2], bytes[0], detailCode);
            }
            return null;
        }

        /// <summary>
        /// Builds the full stack for one master over HTTP on port 80, using ids shared by all
        /// providers of this type.
        /// </summary>
        public static IoTIoLinkApi Create(string ipAddress)
        {
            var http = new HttpTransport(ipAddress);
            var ser = new IoTSerializer();
            var api = new IoTApi(new RequestHandler(http, ser), new IncrementingCorrelationIdProvider());

            return new IoTIoLinkApi(api);
        }

        /// <summary>
        /// Same rules as the input data in GetProcessDatas, applied to pdout entries.
        /// </summary>
        private static void ProcessPdos(int[] portIdsPdo, GetDataMultiResponse response, List<ProcessData> pdoList)
        {
            foreach (int portId in portIdsPdo)
            {
                if (response.Data.ContainsKey($"/iolinkmaster/port[{portId}]/iolinkdevice/pdout"))
                {
                    var data = response.Data[$"/iolinkmaster/port[{portId}]/iolinkdevice/pdout"];
                    var pd = new ProcessData { PortId = portId, ReturnCode = (ReturnCode)data.Code };
                    if (data.Code == (int)ReturnCode.Ok)
                    {
                        var payload = data.Data as string;
                        if (payload != null)
                        {
                            pd.Data = Helper.StringToBytes(payload);
                        }
                    }

                    pdoList.Add(pd);
                }
            }
        }

        /// <summary>
        /// Adds an entry for each port present in the reply and decodes bytes only for Ok entries
        /// with a string payload.
        /// </summary>
        private static void ProcessPdis(int[] portIdsPdi, GetDataMultiResponse response, List<ProcessData> pdiList)
        {
            foreach (int portId in portIdsPdi)
            {
                if (response.Data.ContainsKey($"/iolinkmaster/port[{portId}]/iolinkdevice/pdin"))
                {
                    var data = response.Data[$"/iolinkmaster/port[{portId}]/iolinkdevice/pdin"];
                    var pd = new ProcessData { PortId = portId, ReturnCode = (ReturnCode)data.Code };
                    if (data.Code == (int)ReturnCode.Ok)
                    {
                        var payload = data.Data as string;
                        if (payload != null)
                        {
                            pd.Data = Helper.StringToBytes(payload);
                        }
                    }

                    pdiList.Add(pd);
                }
            }
        }

        /// <summary>
        /// Same conversion as GetDeviceStates, so a null status value counts as 0.
        /// </summary>
        private static void ProcessPortStates(int[] portIdsState, GetDataMultiResponse response,
            List<DeviceState> deviceStateList)
        {
            foreach (int portId in portIdsState)
            {
                if (response.Data.ContainsKey($"/iolinkmaster/port[{portId}]/iolinkdevice/status"))
                {
                    var data = response.Data[$"/iolinkmaster/port[{portId}]/iolinkdevice/status"];
                    if (data != null)
                    {
                        int value = Convert.ToInt32(data.Data ?? 0);
                        var returnCode = (ReturnCode)data.Code;
                        var state = new DeviceState { PortId = portId, State = (PortState)value, ReturnCode = returnCode };
                        deviceStateList.Add(state);
                    }
                }
            }
        }
    }
}
