/*
 * Describes one DID entry: its identifier, display name, a decoder from raw bytes to text, and its
 * usage in bootloader and application.
 */
using System;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public class DidSpecification
    {
        public ushort DataIdentifier { get; set; }
        public string Name { get; set; }
        public Func<byte[], string> Converter { get; set; } // Zum Konvertieren in lesbares Format
        public DidUsage BootloaderUsage { get; set; }
        public DidUsage ApplicationUsage { get; set; }
    }
}
