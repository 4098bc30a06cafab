namespace Lorsavo.Sdl.SdlClientLibrary.Uds
{
    /// <summary>
    /// ECU reset sub-function values sent on the wire.
    /// </summary>
    public enum ResetType
    {
        HardReset = 0x01
    }
}
