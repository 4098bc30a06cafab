namespace Lorsavo.Sdl.SdlClientLibrary.Utils.Can
{
    /// <summary>
    /// Describes the direction of a frame.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// The frame was received.
        /// </summary>
        Receive = 0,
        /// <summary>
        /// The frame was transmitted.
        /// </summary>
        Transmit = 1
    }

    /// <summary>
    /// The Description attributes give the display text, so a new member should get one as well.
    /// </summary>
    public enum ErrorFrameType
    {
        /// <summary>
        /// No error.
        /// </summary>
        [System.ComponentModel.Description("No error")]
        None = 0,
        /// <summary>
        /// Generic error.
        /// </summary>
        [System.ComponentModel.Description("Error")]
        Generic = 1,
        /// <summary>
        /// Bit error.
        /// </summary>
        [System.ComponentModel.Description("Bit error")]
        Bit = 2,
        /// <summary>
        /// Bit stuffing error.
        /// </summary>
        [System.ComponentModel.Description("Bit stuffing error")]
        BitStuffing = 3,
        /// <summary>
        /// Form error.
        /// </summary>
        [System.ComponentModel.Description("Form error")]
        Form = 4,
        /// <summary>
        /// Acknowledgement error.
        /// </summary>
        [System.ComponentModel.Description("Acknowledgement error")]
        Acknowledgement = 5,
        /// <summary>
        /// Cyclic redundancy check error.
        /// </summary>
        [System.ComponentModel.Description("CRC error")]
        Crc = 6,
    }

    /// <summary>
    /// Describes an abstract CAN frame.
    /// </summary>
    public interface ICanFrame
    {
        /// <summary>
        /// Gets the unique CAN identifier.
        /// </summary>
        uint Id { get; }

        /// <summary>
        /// Gets the originating time in microseconds with a granularity of 100 μs.
        /// </summary>
        ulong TimestampMicroseconds { get; }

        /// <summary>
        /// Gets the data length code describing the length of <see cref="Data"/>.
        /// </summary>
        int Dlc { get; }

        /// <summary>
        /// Gets the data of this message.
        /// </summary>
        byte[]? Data { get; }

        /// <summary>
        /// Gets the message type.
        /// </summary>
        MessageType MessageType { get; }

        /// <summary>
        /// Gets the type of the error if the message is an error frame.
        /// </summary>
        ErrorFrameType ErrorType { get; }

        /// <summary>
        /// Gets the direction if the message.
        /// </summary>
        Direction Direction { get; }
    }

    /// <summary>
    /// Describes the message type.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// The can message contains data (DATA frame).
        /// </summary>
        Data = 0,
        /// <summary>
        /// An error occured (ERROR frame).
        /// </summary>
        Error = 1,
        /// <summary>
        /// Request(s) an answer from other devices (RTR frame).
        /// </summary>
        RTR = 2,
    }
}
