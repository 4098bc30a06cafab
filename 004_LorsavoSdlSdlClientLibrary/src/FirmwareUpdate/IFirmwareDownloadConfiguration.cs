/*
 * Mutable settings describing a firmware download, with a nullable seed that may be left unset.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.FirmwareUpdate
{
    public interface IFirmwareDownloadConfiguration
    {
        /// <summary>
        /// Path to firmware file.
        /// </summary>
        string PathToFirmwareFile { get; set; }

        bool ChangeBaudrate { get; set; }

        bool Encrypted { get; set; }

        byte[]? Seed { get; set; }
    }
}
