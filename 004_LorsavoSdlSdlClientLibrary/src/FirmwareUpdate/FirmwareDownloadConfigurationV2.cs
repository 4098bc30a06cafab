/*
 * Holds the address-based settings that FirmwareDownload uses for erasing and RequestDownload.
 * CreateFromFolder builds them from a folder holding an XML description and a .bin image. It reads
 * the first firmware_update element and parses its hex fields. Baud-rate change and encryption
 * come out off, and Seed stays null.
 */
using System.Globalization;
using System.Xml.Linq;

namespace Lorsavo.Sdl.SdlClientLibrary.FirmwareUpdate;

public class FirmwareDownloadConfigurationV2 : IFirmwareDownloadConfiguration
{
    public byte DeviceSelector { get; set; }
    public uint StartAddress { get; set; }
    public uint Size { get; set; }
    public string PathToFirmwareFile { get; set; }
    public bool ChangeBaudrate { get; set; }
    public ushort BootloaderAddress { get; set; }
    public bool Encrypted { get; set; }
    public byte[] Seed { get; set; }

    public static FirmwareDownloadConfigurationV2 CreateFromFolder(string folder)
    {
        var folderInfo = new DirectoryInfo(folder);

        // First throws InvalidOperationException when no file matches. The extension match is
        // case-sensitive, so .XML or .BIN are not found; with several matches, the first listed
        // wins.
        var xmlFile = folderInfo.GetFiles().First(f => f.Extension.Equals(".xml"));
        var binFile = folderInfo.GetFiles().First(f => f.Extension.Equals(".bin"));

        var xDoc = XDocument.Load(xmlFile.FullName);
        var firmwareUpdate = xDoc.Descendants("firmware_update").FirstOrDefault();
        var deviceSelector = firmwareUpdate?.Descendants("device_selector").FirstOrDefault();
        var eraseStart = firmwareUpdate?.Descendants("erase_start").FirstOrDefault();
        var eraseSize = firmwareUpdate?.Descendants("erase_size").FirstOrDefault();
        var bootloaderAddress = firmwareUpdate?.Descendants("node_id_changed").FirstOrDefault();

        ushort bootloaderAddressValue = 0;
        // node_id_changed equal to true, in any letter case, selects bootloader address 0xFC.
        // Otherwise 0 keeps FirmwareDownload on the target address.
        if (bootloaderAddress is not null &&
            bootloaderAddress.Value.Equals("true", StringComparison.OrdinalIgnoreCase))
        {
            bootloaderAddressValue = 0xFC;
        }

        // Every 0x is removed before hex parsing, so "0x1F" gives 31. A missing element throws
        // NullReferenceException at its ! dereference.
        return new FirmwareDownloadConfigurationV2
        {
            DeviceSelector = byte.Parse(deviceSelector!.Value.Replace("0x", string.Empty), NumberStyles.HexNumber),
            StartAddress = uint.Parse(eraseStart!.Value.Replace("0x", string.Empty), NumberStyles.HexNumber),
            Size = uint.Parse(eraseSize!.Value.Replace("0x", string.Empty), NumberStyles.HexNumber),
            BootloaderAddress = bootloaderAddressValue,
            ChangeBaudrate = false,
            Encrypted = false,
            PathToFirmwareFile = binFile.FullName,
        };
    }
}
