/*
 * Decodes a port status argument block into properties that only this assembly can set. ParseBytes
 * fills them all. The data is a fixed 16-byte header followed by NumberOfDiags diagnostic entries
 * of 3 bytes each.
 */
using System;
using System.Collections.Generic;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiPortStatus
    {
        public enum StatusInfo : byte
        {
            NoDevice = 0,
            Deactivated = 1,
            PortDiag = 2,
            Preoperate = 3,
            Operate = 4,
            DiCq = 5,
            DoCq = 6,
            PortPowerOff = 0xFE,
            NotAvailable = 0xFF
        }

        public enum RevId : byte
        {
            RevIdNotDetected = 0,
            RevIdV10 = 0x10,
            RevIdV11 = 0x11
        }

        public enum TransRate : byte
        {
            ComNotDetected = 0,
            Com1 = 1,
            Com2 = 2,
            Com3 = 3
        }

        /// <summary>
        /// One diagnostic record: a qualifier byte and a 16-bit event code, both fixed at
        /// construction.
        /// </summary>
        public class DiagEntry
        {
            public DiagEntry(byte eventQualifier, ushort eventCode)
            {
                EventQualifier = eventQualifier;
                EventCode = eventCode;
            }

            public byte EventQualifier { get; }

            public ushort EventCode { get; }
        }

        public ushort ArgBlockId {
            get; 
            internal set;
        }

        public StatusInfo PortStatusInfo
        {
            get;
            internal set;
        }

        public byte PortQualityInfo
        {
            get;
            internal set;
        }

        public RevId RevisionId
        {
            get;
            internal set;
        }

        public TransRate TransmissionRate
        {
            get;
            internal set;
        }

        public byte MasterCycleTime
        {
            get;
            internal set;
        }

        public byte InputDataLength
        {
            get;
            internal set;
        }

        public byte OutputDataLength
        {
            get;
            internal set;
        }

        public ushort VendorId
        {
            get;
            internal set;
        }

        public uint DeviceId
        {
            get;
            internal set;
        }

        public byte NumberOfDiags
        {
            get;
            internal set;
        }

        public List<DiagEntry> DiagEntries
        {
            get;
            internal set;
        }

        /// <summary>
        /// Header layout: 0-1 ArgBlockId, 2 status, 3 quality, 4 revision, 5 transmission rate, 6
        /// master cycle time, 7 input length, 8 output length, 9-10 vendor id, 11-14 device id, 15
        /// diagnostic count. Reading the whole header touches index 15. Any array shorter than the
        /// header plus its entries ends in an index exception from the array or the converter.
        /// </summary>
        public static SmiPortStatus ParseBytes(byte[] dataBytes, IBitConverter bitConverter)
        {
            if (dataBytes == null) throw new NullReferenceException();
            if (dataBytes.Length < 12)
            {
                throw new Exception($"Not enough bytes to parse SmiPortStatus. Expected length >= 12 given length {dataBytes.Length} ");
            }
            SmiPortStatus temp = new SmiPortStatus();
            temp.ArgBlockId = bitConverter.ToUInt16(dataBytes, 0);
            temp.PortStatusInfo = (StatusInfo)dataBytes[2];
            temp.PortQualityInfo = dataBytes[3];
            temp.RevisionId = (RevId)dataBytes[4];
            temp.TransmissionRate = (TransRate)dataBytes[5];
            temp.MasterCycleTime = dataBytes[6];
            temp.InputDataLength = dataBytes[7];
            temp.OutputDataLength = dataBytes[8];
            temp.VendorId = bitConverter.ToUInt16(dataBytes, 9);
            temp.DeviceId = bitConverter.ToUInt32(dataBytes, 11);
            temp.NumberOfDiags = dataBytes[15];
            // The list is always created, so it is empty rather than null when the count is 0.
            temp.DiagEntries = new List<DiagEntry>();
            // Entry i starts at byte 16+3*i. Example: with 2 diagnostics, the entries occupy bytes
            // 16-18 and 19-21, so the block needs at least 22 bytes.
            for (byte i = 0; i < temp.NumberOfDiags; i++)
            {
                temp.DiagEntries.Add(new DiagEntry(dataBytes[16 + 3 * i], bitConverter.ToUInt16(dataBytes, 17 + 3 * i)));
            }
            return temp;
        }
    }
}
