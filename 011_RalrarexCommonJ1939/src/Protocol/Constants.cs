namespace Ralrarex.Common.J1939.Protocol;

/// <summary>
/// Addresses, fill bytes, transport control bytes and memory access codes of SAE J1939 (J1939-21,
/// J1939-73, J1939-81).
/// </summary>
public static class Constants
{
    /// <summary>
    /// The global destination address: a frame sent to it is meant for every node.
    /// </summary>
    public const byte AddressBroadCast = 0xFF;

    /// <summary>
    /// The null address: a node that could not claim an address sends its claim from here.
    /// </summary>
    public const byte AddressNotControlled = 0xFE;

    public const int MaxDataBytesPerCanMessage = 8;

    /// <summary>
    /// Unused bytes of a frame are sent as 0xFF.
    /// </summary>
    public const byte ByteFill = 0xFF;

    /// <summary>
    /// First byte of a transport protocol connection management frame (TP.CM, PGN 0xEC00).
    /// </summary>
    public static class ControlByte
    {
        /// <summary>
        /// Request to send: opens a connection to one node.
        /// </summary>
        public const byte MPCTS = 0x10;

        /// <summary>
        /// Clear to send: the receiver asks for the next packets.
        /// </summary>
        public const byte CLR = 0x11;

        /// <summary>
        /// End of message acknowledgment: the receiver has every packet.
        /// </summary>
        public const byte EOMA = 0x13;

        /// <summary>
        /// Broadcast announce message: packets to the global address follow with no handshake.
        /// </summary>
        public const byte MPDU = 0x20;

        /// <summary>
        /// Connection abort.
        /// </summary>
        public const byte CNA = 0xFF;
    }

    /// <summary>
    /// Command field of a DM14 memory access request.
    /// </summary>
    public enum DM14Command
    {
        Erase = 0,
        Read = 1,
        Write = 2,
        StatusRequest = 3,
        OperationCompleted = 4,
        OperationFailed = 5,
        BootLoad = 6,
        EdcpGeneration = 7
    }

    /// <summary>
    /// Status field of a DM15 memory access response.
    /// </summary>
    public enum MemoryAccessStates
    {
        Proceed = 0,
        Busy = 1,
        OperationCompleted = 4,
        OperationFailed = 5
    }

    /// <summary>
    /// PDU formats of the parameter groups this stack handles, for the frame log.
    /// </summary>
    public enum PduFormats
    {
        DM16 = 0xD7,
        DM15 = 0xD8,
        DM14 = 0xD9,
        Acknowledgment = 0xE8,
        Request = 0xEA,
        TpDataTransfer = 0xEB,
        TpConnectionManagement = 0xEC,
        AddressClaimed = 0xEE,
        ProprietaryA = 0xEF,
        CommandedAddress = 0xFE
    }
}
