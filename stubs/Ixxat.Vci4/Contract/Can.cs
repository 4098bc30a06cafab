// Stands in for the CAN part of the Ixxat VCI4 driver's contract assembly (namespace
// Ixxat.Vci4.Bal.Can; a device driver, not served), with only the members the Ixxat plugin calls.
using System;

namespace Ixxat.Vci4.Bal.Can
{
    public interface ICanChannel : IDisposable
    {
        /// <summary>
        /// Time stamp counter: ClockFrequency ticks a second, counted every TimeStampCounterDivisor.
        /// </summary>
        uint ClockFrequency { get; }

        uint TimeStampCounterDivisor { get; }

        void Init(int receiveFifoSize, int transmitFifoSize);

        ICanMessageReader GetMessageReader();

        ICanMessageWriter GetMessageWriter();
    }

    public interface ICanControl : IDisposable
    {
        CanLineStatus LineStatus { get; }

        void InitLine(CanOperatingModes modes, CanBitrate bitrate);

        void StartLine();

        void StopLine();

        void ResetLine();

        /// <summary>
        /// Index of the rate of the given ones that the bus runs at, or -1 when none is seen within
        /// the time-out (milliseconds).
        /// </summary>
        int DetectBaud(int timeoutMs, CanBitrate[] bitrates);
    }

    public interface ICanMessageReader : IDisposable
    {
        int Threshold { get; set; }

        bool ReadMessage(out ICanMessage message);
    }

    public interface ICanMessageWriter : IDisposable
    {
        int Threshold { get; set; }

        void Lock();

        void Unlock();

        bool SendMessage(ICanMessage message);
    }

    public interface ICanMessage
    {
        uint TimeStamp { get; set; }

        uint Identifier { get; set; }

        CanMsgFrameType FrameType { get; set; }

        byte DataLength { get; set; }

        bool SelfReceptionRequest { get; set; }

        bool ExtendedFrameFormat { get; set; }

        byte this[int index] { get; set; }
    }

    public enum CanMsgFrameType
    {
        Data,
        Status,
        Error
    }

    /// <summary>
    /// First data byte of an error frame.
    /// </summary>
    public enum CanMsgError : byte
    {
        StuffError = 1,
        FormatError = 2,
        Acknowledge = 3,
        BitError = 4,
        CrcError = 5,
        Timeout = 6,
        OverrunError = 7,
        ArbitrLost = 8
    }

    /// <summary>
    /// Controller status flags: the first data byte of a status frame.
    /// </summary>
    [Flags]
    public enum CanCtrlStatus : ulong
    {
        None = 0,
        ErrLimit = 0x04,
        BusCErr = 0x10,
        BusOff = 0x80
    }

    [Flags]
    public enum CanOperatingModes
    {
        Standard = 1,
        Extended = 2,
        ErrFrame = 4
    }

    public readonly struct CanLineStatus
    {
        public CanLineStatus(CanCtrlStatus status)
        {
            IsBusOff = status.HasFlag(CanCtrlStatus.BusOff);
            IsBusCErr = status.HasFlag(CanCtrlStatus.BusCErr);
            HasErrorOverrun = status.HasFlag(CanCtrlStatus.ErrLimit);
        }

        public bool IsBusOff { get; }

        public bool IsBusCErr { get; }

        public bool HasErrorOverrun { get; }
    }

    /// <summary>
    /// A bit rate, told by its bit time in nanoseconds.
    /// </summary>
    public readonly struct CanBitrate : IEquatable<CanBitrate>
    {
        public static readonly CanBitrate Cia10KBit = new CanBitrate(100000);
        public static readonly CanBitrate Cia20KBit = new CanBitrate(50000);
        public static readonly CanBitrate Cia50KBit = new CanBitrate(20000);
        public static readonly CanBitrate _100KBit = new CanBitrate(10000);
        public static readonly CanBitrate Cia125KBit = new CanBitrate(8000);
        public static readonly CanBitrate Cia250KBit = new CanBitrate(4000);
        public static readonly CanBitrate Cia500KBit = new CanBitrate(2000);
        public static readonly CanBitrate Cia800KBit = new CanBitrate(1250);
        public static readonly CanBitrate Cia1000KBit = new CanBitrate(1000);

        public static readonly CanBitrate[] CiaBitRates =
        {
            Cia10KBit, Cia20KBit, Cia50KBit, Cia125KBit, Cia250KBit, Cia500KBit, Cia800KBit, Cia1000KBit
        };

        public CanBitrate(uint bittime)
        {
            Bittime = bittime;
        }

        public uint Bittime { get; }

        public bool Equals(CanBitrate other) => Bittime == other.Bittime;

        public override bool Equals(object obj) => obj is CanBitrate other && Equals(other);

        public override int GetHashCode() => (int)Bittime;

        public static bool operator ==(CanBitrate left, CanBitrate right) => left.Equals(right);

        public static bool operator !=(CanBitrate left, CanBitrate right) => !left.Equals(right);
    }
}
