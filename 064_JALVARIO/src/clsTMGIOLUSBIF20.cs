/*
 * Wraps clsTMGIOLUSBIF20_DLL calls in objects. GetUSBMaster lists masters by name. IOL_Create
 * opens one and stores the handle that its two ports, their configuration and mode objects, and
 * its event object all read through the master; IOL_Destroy resets that handle to zero. Reads copy
 * DLL results into Inputs, Outputs and the device state only on a zero result. IOL_GetMode with
 * onlyStatus false, or a successful output read, sets the Outputs.Length that IOL_WriteOutputs
 * sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JALVARIO
{
    /// <summary>
    /// Object model over clsTMGIOLUSBIF20_DLL: the USB IO-Link masters found, each with its ports
    /// (configuration, mode, process data, device state) and the master's last event. The status
    /// word of the read calls holds the device state in bits 0-7, "process data valid" in bit 8 and
    /// "event available" in bit 9.
    /// </summary>
    public class clsTMGIOLUSBIF20
    {
        /// <summary>
        /// This is both the capacity given to the DLL and the entry count of the identification
        /// buffer.
        /// </summary>
        private const int MaxNumberOfMasters = 16;
        /// <summary>
        /// One entry of TDeviceIdentification: Name[8], ProductCode[16], ViewName[100]; 16 entries
        /// fill its 1984 bytes.
        /// </summary>
        private const int DeviceEntrySize = 124;
        /// <summary>
        /// Each master is built with ports 0 and 1.
        /// </summary>
        private const int NumberOfPorts = 2;

        /// <summary>
        /// DLL codes are cast straight to this enum, so codes without a name here still pass
        /// through as plain numbers.
        /// </summary>
        public enum eError
        {
            IOL_E_NONE = 0,
            IOL_E_GENERIC = -1,
            IOL_E_NO_EVT = -8
        }

        /// <summary>
        /// Backed by byte because the value is stored in the configuration's TargetMode byte.
        /// </summary>
        public enum eConfiguredMode : byte
        {
            IOL_CFGMOD_DEACTIVATED = 0,
            IOL_CFGMOD_IOLINK_AUTOSTART = 2
        }

        /// <summary>
        /// Filled from the low byte of a status word; other states show up as unnamed values.
        /// </summary>
        public enum eDeviceState
        {
            IOL_DEVST_OP = 1
        }

        /// <summary>
        /// Lists the masters the DLL finds on USB; each call gives new, not yet created masters.
        /// </summary>
        public clsUSBIOLMaster[] GetUSBMaster()
        {
            // 16 entries of 124 bytes each give the 1984-byte buffer.
            var list = new clsTMGIOLUSBIF20_DLL.TDeviceIdentification { Entries = new byte[MaxNumberOfMasters * DeviceEntrySize] };
            // The DLL's result is used as the master count; a zero or negative result yields an
            // empty array.
            var count = clsTMGIOLUSBIF20_DLL.IOL_GetUSBDevices(ref list, MaxNumberOfMasters);
            var masters = new List<clsUSBIOLMaster>();
            for (var i = 0; i < count; i++)
            {
                // The name is the first 8 ASCII bytes of entry i, with trailing NUL bytes trimmed.
                // Entry 2, for example, starts at byte 248.
                masters.Add(new clsUSBIOLMaster(Encoding.ASCII.GetString(list.Entries, i * DeviceEntrySize, 8).TrimEnd('\0')));
            }

            return masters.ToArray();
        }

        public class clsUSBIOLMaster
        {
            internal int Handle;

            public clsUSBIOLMaster(string name)
            {
                Name = name;
                // Ports keep a reference to this master rather than a copy of its handle, so they
                // see later changes to Handle.
                Port = Enumerable.Range(0, NumberOfPorts).Select(i => new clsPort(this, (uint)i)).ToArray();
                LastEvent = new clsEvent(this);
            }

            public string Name { get; }
            public string RevisionFirmware { get; private set; }
            public string RevisionIOLStack { get; private set; }
            public clsPort[] Port { get; }
            public clsEvent LastEvent { get; }

            /// <summary>
            /// Opens the master: the DLL answers with a handle above zero, or an error code.
            /// </summary>
            public eError IOL_Create()
            {
                var result = clsTMGIOLUSBIF20_DLL.IOL_Create(new StringBuilder(Name));
                // Zero is not a valid handle and is reported as IOL_E_GENERIC; negative results
                // are returned as their error code.
                if (result <= 0)
                {
                    return result == 0 ? eError.IOL_E_GENERIC : (eError)result;
                }

                // Handle is set only on success, so until then every port and event call passes 0.
                Handle = result;
                var info = new clsTMGIOLUSBIF20_DLL.TMasterInfo { Version = new char[13] };
                // If the info call fails, the revision strings stay null, yet IOL_Create still
                // returns IOL_E_NONE.
                if (clsTMGIOLUSBIF20_DLL.IOL_GetMasterInfo(Handle, ref info) == 0)
                {
                    RevisionFirmware = $"{info.Major}.{info.Minor}.{info.Build}";
                    RevisionIOLStack = $"{info.MajorRevisionIOLStack}.{info.MinorRevisionIOLStack}.{info.BuildRevisionIOLStack}";
                }

                return eError.IOL_E_NONE;
            }

            public eError IOL_Destroy()
            {
                // The handle is cleared whatever the DLL returns.
                var result = (eError)clsTMGIOLUSBIF20_DLL.IOL_Destroy(Handle);
                Handle = 0;
                return result;
            }
        }

        public class clsPort
        {
            private readonly clsUSBIOLMaster _master;
            private readonly uint _port;

            /// <summary>
            /// A field, so that IOL_ReadEvent can update it by reference.
            /// </summary>
            public tDeviceState DeviceState;

            internal clsPort(clsUSBIOLMaster master, uint port)
            {
                _master = master;
                _port = port;
                Configuration = new clsPortConfiguration(this);
                Mode = new clsMode(this);
            }

            /// <summary>
            /// Read live from the master, so the port follows IOL_Create and IOL_Destroy.
            /// </summary>
            internal int Handle => _master.Handle;
            internal uint Number => _port;
            public clsPortConfiguration Configuration { get; }
            public clsMode Mode { get; }
            public clsProcessData Inputs { get; } = new clsProcessData();
            public clsProcessData Outputs { get; } = new clsProcessData();

            public eError IOL_ReadInputs()
            {
                return ReadProcessData(Inputs, true);
            }

            public eError IOL_ReadOutputs()
            {
                return ReadProcessData(Outputs, false);
            }

            /// <summary>
            /// Writes Outputs.Length bytes of Outputs.Data, the device's output length.
            /// </summary>
            public eError IOL_WriteOutputs()
            {
                // The Data array is passed as it is; Length decides how many of its bytes are
                // written.
                var data = new clsTMGIOLUSBIF20_DLL.TProcessData { ProcessData = Outputs.Data };
                return (eError)clsTMGIOLUSBIF20_DLL.IOL_WriteOutputs(Handle, _port, ref data, Outputs.Length);
            }

            /// <summary>
            /// Reads an ISDU parameter; iolinkResult is the device's error and additional code
            /// (e.g. 0x8011 for an index not available).
            /// </summary>
            public eError IOL_ReadReq(int index, int subIndex, ref byte[] data, ref int iolinkResult)
            {
                // Index is cut to 16 bits and subIndex to 8 bits. The 256-byte buffer receives the
                // answer.
                var parameter = new clsTMGIOLUSBIF20_DLL.TParameter { Result = new byte[256], Index = (ushort)index, SubIndex = (byte)subIndex };
                var result = (eError)clsTMGIOLUSBIF20_DLL.IOL_ReadReq(Handle, _port, ref parameter);
                // The data argument is replaced by a new array holding only the Length bytes the
                // device returned.
                data = parameter.Result.Take(parameter.Length).ToArray();
                // ErrorCode goes into the high byte and AdditionalCode into the low byte, so 0x80
                // and 0x22 give 0x8022.
                iolinkResult = parameter.ErrorCode << 8 | parameter.AdditionalCode;
                return result;
            }

            public eError IOL_WriteReq(int index, int subIndex, ref byte[] data, ref int iolinkResult)
            {
                // Length keeps only the low 8 bits of data.Length. Data longer than 256 bytes
                // makes CopyTo throw before the DLL is called.
                var parameter = new clsTMGIOLUSBIF20_DLL.TParameter
                {
                    Result = new byte[256], Index = (ushort)index, SubIndex = (byte)subIndex, Length = (byte)data.Length
                };
                data.CopyTo(parameter.Result, 0);
                var result = (eError)clsTMGIOLUSBIF20_DLL.IOL_WriteReq(Handle, _port, ref parameter);
                // On a write the data array is left untouched; only the result codes are returned.
                iolinkResult = parameter.ErrorCode << 8 | parameter.AdditionalCode;
                return result;
            }

            private eError ReadProcessData(clsProcessData target, bool inputs)
            {
                // A fresh 32-byte buffer is used on each call.
                var data = new clsTMGIOLUSBIF20_DLL.TProcessData { ProcessData = new byte[32] };
                uint length = 0, status = 0;
                var result = inputs
                    ? clsTMGIOLUSBIF20_DLL.IOL_ReadInputs(Handle, _port, ref data, ref length, ref status)
                    : clsTMGIOLUSBIF20_DLL.IOL_ReadOutputs(Handle, _port, ref data, ref length, ref status);
                // On failure the target and DeviceState keep their previous values.
                if (result == 0)
                {
                    // The target now holds the call's buffer itself, not a copy, so any array
                    // taken from it earlier keeps the old data.
                    target.Data = data.ProcessData;
                    target.Length = length;
                    // DeviceState is a struct field, so Update changes the port's own copy in
                    // place.
                    DeviceState.Update(status);
                }

                return (eError)result;
            }
        }

        public class clsPortConfiguration
        {
            private readonly clsPort _port;
            /// <summary>
            /// The struct is kept in a field so that IOL_SetPortConfig can pass it by reference.
            /// </summary>
            private clsTMGIOLUSBIF20_DLL.TPortConfiguration _configuration;

            internal clsPortConfiguration(clsPort port)
            {
                _port = port;
                Clear();
            }

            public eConfiguredMode ConfiguredMode
            {
                get => (eConfiguredMode)_configuration.TargetMode;
                set => _configuration.TargetMode = (byte)value;
            }

            public void Clear()
            {
                // A new struct with fixed-size arrays replaces every setting, so TargetMode
                // returns to 0, which is IOL_CFGMOD_DEACTIVATED.
                _configuration = new clsTMGIOLUSBIF20_DLL.TPortConfiguration
                {
                    FunctionID = new byte[2], VendorID = new byte[2], DeviceID = new byte[3], SerialNumber = new byte[16]
                };
            }

            public eError IOL_SetPortConfig()
            {
                return (eError)clsTMGIOLUSBIF20_DLL.IOL_SetPortConfig(_port.Handle, _port.Number, ref _configuration);
            }

            public eError Deactivate()
            {
                // Only the mode changes; the other configured fields are sent as they are.
                ConfiguredMode = eConfiguredMode.IOL_CFGMOD_DEACTIVATED;
                return IOL_SetPortConfig();
            }
        }

        public class clsMode
        {
            private readonly clsPort _port;

            internal clsMode(clsPort port)
            {
                _port = port;
            }

            /// <summary>
            /// Reads the port's mode; unless onlyStatus, also the direct parameter page, whose
            /// bytes 5 and 6 give the device's process data lengths.
            /// </summary>
            public eError IOL_GetMode(bool onlyStatus)
            {
                var info = new clsTMGIOLUSBIF20_DLL.TInfoEx { COM = new byte[10], DirectParameterPage = new byte[16] };
                var result = (eError)clsTMGIOLUSBIF20_DLL.IOL_GetModeEx(_port.Handle, _port.Number, ref info, onlyStatus);
                // Process data lengths are changed only when the full read succeeds.
                if (result == eError.IOL_E_NONE && !onlyStatus)
                {
                    _port.Inputs.Length = ProcessDataLength(info.DirectParameterPage[5]);
                    _port.Outputs.Length = ProcessDataLength(info.DirectParameterPage[6]);
                }

                return result;
            }

            /// <summary>
            /// IO-Link coding: with bit 7 set, bits 0-4 are the length in bytes minus one, else
            /// the length in bits.
            /// </summary>
            private static uint ProcessDataLength(byte coding)
            {
                var length = (uint)(coding & 0x1F);
                // Coding 0x09 means 9 bits and gives (9 + 7) / 8 = 2 bytes. Coding 0x81 gives 1 +
                // 1 = 2 bytes. Coding 0 gives 0 bytes.
                return (coding & 0x80) != 0 ? length + 1 : (length + 7) / 8;
            }
        }

        public class clsProcessData
        {
            /// <summary>
            /// Starts as 32 zero bytes and is replaced by the buffer of each successful read.
            /// </summary>
            public byte[] Data = new byte[32];
            public uint Length;
        }

        public struct tDeviceState
        {
            public eDeviceState DeviceState;
            public bool PDValid;
            public bool EventAvailable;

            internal void Update(uint status)
            {
                // A status of 0x301 gives state 1, which is IOL_DEVST_OP, with PDValid and
                // EventAvailable both true.
                DeviceState = (eDeviceState)(status & 0xFF);
                PDValid = (status & 0x100) != 0;
                EventAvailable = (status & 0x200) != 0;
            }
        }

        public class clsEvent
        {
            private readonly clsUSBIOLMaster _master;

            internal clsEvent(clsUSBIOLMaster master)
            {
                _master = master;
            }

            public byte Mode { get; private set; }
            public byte Type { get; private set; }
            public ushort EventCode { get; private set; }
            public byte Instance { get; private set; }

            /// <summary>
            /// Takes the master's oldest event into this object and updates state from the status
            /// the DLL gives with it.
            /// </summary>
            public eError IOL_ReadEvent(ref tDeviceState state)
            {
                var item = new clsTMGIOLUSBIF20_DLL.TEvent();
                uint status = 0;
                var result = clsTMGIOLUSBIF20_DLL.IOL_ReadEvent(_master.Handle, ref item, ref status);
                // Any nonzero result, such as IOL_E_NO_EVT, leaves the event fields and state
                // unchanged.
                if (result == 0)
                {
                    Mode = item.Mode;
                    Type = item.Type;
                    EventCode = item.EventCode;
                    Instance = item.Instance;
                    // Because state comes by reference, a caller that passes a port's DeviceState
                    // field updates that port directly.
                    state.Update(status);
                }

                return (eError)result;
            }
        }
    }
}
