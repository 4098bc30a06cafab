namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateFormat
{
    /// <summary>
    /// Encryption applied to update data; distinct from the container EncryptionType of the same
    /// name.
    /// </summary>
    public enum EncryptionType
    {
        None,
        Rc4,
    }

    public enum Interface
    {
        SDL_KLINE,
        SDL_TP20,
    }

    public enum PhysicalLayer
    {
        SWIO,
        USB,
        RS485,
        CAN,
        // The adapter set-up and the service layer factory name the link by these.
        NotSpecified,
        Uart,
        Kwp,
        PowerOnly,
        Rs485Multi,
        Rs485Single,
    }

    public enum SecurityLevel
    {
        None = 0,
        /// <summary>
        /// Values are the raw security access levels sent with seed and key requests, so they must
        /// not be renumbered.
        /// </summary>
        Service = 9, //0x09
        Production = 0x11,
        Rd = 0x19,
    }
}
