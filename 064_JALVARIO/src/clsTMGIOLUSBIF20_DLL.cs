/*
 * Declares P/Invoke bindings to the native TMGIOLUSBIF20_9.DLL and the nested structs those
 * functions exchange through ref parameters. Every import returns an int and sets SetLastError, so
 * Marshal.GetLastWin32Error can be read right after a call. ExactSpelling makes the runtime look
 * up each EntryPoint exactly as written, with no A or W suffix. Some exports are bound twice under
 * different managed names, so one native function can be called with buffers of two sizes.
 */
using System;
using System.Runtime.InteropServices;

namespace JALVARIO
{
    /// <summary>
    /// Has no fields of its own; every member is a static extern binding or a nested struct.
    /// </summary>
    class clsTMGIOLUSBIF20_DLL
    {
        /// <summary>
        /// The StringBuilder marshals as an in/out ANSI buffer, so the native side may write back
        /// into Device and the caller sees the changed string after the call (VBByRefStr did the
        /// same but marshals on Windows only).
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_Create", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_Create(System.Text.StringBuilder Device);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_Destroy", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_Destroy(int Handle);

        /// <summary>
        /// The config struct goes by reference, so its array fields must be allocated to their
        /// SizeConst lengths before the call.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_SetPortConfig", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_SetPortConfig(int Handle, uint Port, ref TPortConfiguration pPortConfig);

        /// <summary>
        /// OnlyStatus is a C# bool, which default marshaling sends as a 4-byte Win32 BOOL; pInfo is
        /// by ref so the native side can write into it.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_GetModeEx", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_GetModeEx(int Handle, uint Port, ref TInfoEx pInfo, bool OnlyStatus);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_SetCommand", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_SetCommand(int Handle, uint Port, uint Command);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_GetMasterInfo", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_GetMasterInfo(int Handle, ref TMasterInfo pMasterInfo);

        /// <summary>
        /// Unlike the other calls, this one takes no Handle argument.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_GetDLLInfo", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_GetDLLInfo(ref TDllInfo DllInfo);

        /// <summary>
        /// Length and Status are passed by reference, so the native side can write back into both;
        /// pData is the 32-byte TProcessData buffer.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_ReadOutputs", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_ReadOutputs(int Handle, uint Port, ref TProcessData pData, ref uint Length, ref uint Status);

        /// <summary>
        /// Binds the same IOL_ReadInputs export as the next declaration but with the 576-byte
        /// TProcessDataAll buffer, so callers choose the buffer size by method name.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_ReadInputs", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_ReadAllInputs(int Handle, uint Port, ref TProcessDataAll pData, ref uint Length, ref uint Status);

        /// <summary>
        /// The 32-byte variant of the IOL_ReadInputs export.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_ReadInputs", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_ReadInputs(int Handle, uint Port, ref TProcessData pData, ref uint Length, ref uint Status);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_WriteOutputs", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_WriteOutputs(int Handle, uint Port, ref TProcessData pData, uint Length);

        /// <summary>
        /// Same IOL_WriteOutputs export as above with the 576-byte buffer; Length is passed by
        /// value here, so it is input only.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_WriteOutputs", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_WriteAllOutputs(int Handle, uint Port, ref TProcessDataAll pData, uint Length);

        /// <summary>
        /// One call sends pDataOut with LengthOut and receives into pDataIn; LengthIn and Status
        /// are by reference so the native side can update them.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_TransferProcessData", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_TransferProcessData(int Handle, uint Port, ref TProcessData pDataOut, uint LengthOut, ref TProcessData pDataIn, ref uint LengthIn, ref uint Status);

        /// <summary>
        /// The file name uses VBByRefStr on a ref string rather than a StringBuilder, so native
        /// changes are copied back into pFileName; pSampleTimeMs is by reference too.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_StartDataLogging", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_StartDataLogging(int Handle, uint Port, [MarshalAs(UnmanagedType.VBByRefStr)] ref string pFileName, ref uint pSampleTimeMs);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_StopDataLogging", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_StopDataLogging(int Handle);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_ReadReq", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_ReadReq(int Handle, uint Port, ref TParameter pParameter);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_WriteReq", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_WriteReq(int Handle, uint Port, ref TParameter pParameter);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_ReadEvent", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_ReadEvent(int Handle, ref TEvent pEvent, ref uint Status);

        /// <summary>
        /// pDeviceList is a single TDeviceIdentification, one flat 1984-byte block, passed by
        /// reference; MaxNumberOfEntries is a separate plain int.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_GetUSBDevices", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_GetUSBDevices(ref TDeviceIdentification pDeviceList, int MaxNumberOfEntries);
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_DS_Command", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_DS_Command(int Handle, uint Port, uint DSCommand);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_GetHWInfo", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_GetHWInfo(int Handle, ref THardwareInfo Info);

        /// <summary>
        /// This overload and the next bind two distinct exports, IOL_SetTransparentMode without a
        /// port and IOL_SetTransparentModeExt with one; C# picks between them by argument count.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_SetTransparentMode", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_SetTransparentMode(int Handle, ref TTransparentParameter pParameter);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_SetTransparentModeExt", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_SetTransparentMode(int Handle, uint Port, ref TTransparentParameter pParameter);

        /// <summary>
        /// Set and Get share TCustomerData, a fixed 16-byte block passed by reference in both
        /// directions.
        /// </summary>
        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_SetCustomerData", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_SetCustomerData(int Handle, ref TCustomerData pCustomerData);

        [DllImport("TMGIOLUSBIF20_9.DLL", EntryPoint = "IOL_GetCustomerData", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        public static extern int IOL_GetCustomerData(int Handle, ref TCustomerData pCustomerData);

        /// <summary>
        /// The structs below use C#'s default sequential layout with natural alignment, so each
        /// marshaled size follows from field order; reordering or retyping a field shifts every
        /// later offset.
        /// </summary>
        public struct TCustomerData
        {
            /// <summary>
            /// ByValArray arrays are copied inline, so allocate Data as new byte[16] before passing
            /// the struct to a call.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Data;
        }

        public struct TDeviceIdentification
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1984)]
            public byte[] Entries;
        }

        public struct TDllInfo
        {
            /// <summary>
            /// The three char arrays marshal under the struct's default ANSI character set at one
            /// byte per char, making the struct 60 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] Build;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] Datum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public char[] Version;
        }

        /// <summary>
        /// Three UInt16 fields (6 bytes) plus five bytes give 11 bytes, padded to 12 to keep 2-byte
        /// alignment.
        /// </summary>
        public struct TEvent
        {
            public UInt16 Number;
            public UInt16 Port;
            public UInt16 EventCode;
            public byte Instance;
            public byte Mode;
            public byte Type;
            public byte PDValid;
            public byte LocalGenerated;
        }

        /// <summary>
        /// Three 32-bit fields, 12 bytes with no padding.
        /// </summary>
        public struct THardwareInfo
        {
            public UInt32 InfoVersion;
            public UInt32 PowerSource;
            public UInt32 PowerLevel;
        }

        /// <summary>
        /// Only byte fields, so there is no padding: 10 + 16 + 3 = 29 bytes.
        /// </summary>
        public struct TInfoEx
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] COM;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] DirectParameterPage;
            public byte ActualMode;
            public byte DeviceStatus;
            public byte CurrentBaudrate;
        }

        public struct TMasterInfo
        {
            /// <summary>
            /// 13 ANSI chars followed by six single bytes make a 19-byte struct with no padding.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
            public char[] Version;
            public byte Major;
            public byte Minor;
            public byte Build;
            public byte MajorRevisionIOLStack;
            public byte MinorRevisionIOLStack;
            public byte BuildRevisionIOLStack;
        }

        public struct TParameter
        {
            /// <summary>
            /// Result sits at offset 0, and Index then falls at offset 256, already 2-byte aligned;
            /// the four byte fields follow, giving 262 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] Result;
            public UInt16 Index;
            public byte SubIndex;
            public byte Length;
            public byte ErrorCode;
            public byte AdditionalCode;
        }

        /// <summary>
        /// All fields are bytes or byte arrays, so there is no padding: five bytes, FunctionID 2,
        /// one byte, VendorID 2, DeviceID 3, SerialNumber 16 and two length bytes make 31 bytes.
        /// </summary>
        public struct TPortConfiguration
        {
            public byte PortModeDetails;
            public byte TargetMode;
            public byte CRID;
            public byte DSConfigure;
            public byte Synchronisation;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] FunctionID;
            public byte InspectionLevel;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] VendorID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] DeviceID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SerialNumber;
            public byte InputLength;
            public byte OutputLength;
        }

        public struct TProcessData
        {
            /// <summary>
            /// The 32-byte buffer used by the single-port read, write and transfer calls.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] ProcessData;
        }

        public struct TProcessDataAll
        {
            /// <summary>
            /// The 576-byte buffer used only by IOL_ReadAllInputs and IOL_WriteAllOutputs.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 576)]
            public byte[] ProcessData;
        }

        /// <summary>
        /// Eleven UInt32 fields (44 bytes) come first, so StartPattern begins at offset 44 and
        /// ReturnPattern at 60, for 92 bytes in all.
        /// </summary>
        public struct TTransparentParameter
        {
            public UInt32 TPowerDown1;
            public UInt32 TRecover1;
            public UInt32 InitiateWakeup;
            public UInt32 TWakeup;
            public UInt32 TransmissionFlags;
            public UInt32 Baudrate;
            public UInt32 StartPatternLength;
            public UInt32 TMinWait;
            public UInt32 TWaitReturn;
            public UInt32 ReturnPatternLength;
            public UInt32 TPowerDown2;
            /// <summary>
            /// StartPatternLength and ReturnPatternLength are separate fields from these fixed 16-
            /// and 32-byte arrays, and both arrays must still be allocated at full size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] StartPattern;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] ReturnPattern;
        }
    }
}
