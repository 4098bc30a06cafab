/*
 * Settings for the logical-block variant, where FirmwareDownload erases and downloads by
 * LogicalBlockNumber rather than by address range.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.FirmwareUpdate;

public class FirmwareDownloadConfigurationV3 : IFirmwareDownloadConfiguration
{
    public byte LogicalBlockNumber { get; set; }
    public string PathToFirmwareFile { get; set; }
    public bool ChangeBaudrate { get; set; }
    public bool Encrypted { get; set; }
    public byte[] Seed { get; set; }
}
