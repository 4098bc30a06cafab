/*
 * Defines a fixed catalogue of DID entries, each pairing an identifier with a display name, a
 * byte-to-text decoder, and whether bootloader and application treat it as Mandatory, Optional or
 * NotUsed. AllDids yields the eleven static entries in a fixed order, and BootloaderDids and
 * ApplicationDids filter that sequence by the matching usage field. Numeric decoders share one
 * big-endian converter, so multi-byte values are read most significant byte first, while text
 * decoders turn the whole byte array into ASCII.
 */
using Lorsavo.Common.Utils.Endianness;
using Lorsavo.Sdl.SdlClientLibrary.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lorsavo.FirmwareUpdate.FirmwareUpdateLibrary.UpdateProcess
{
    public static class DidSpecifications
    {
        /// <summary>
        /// The decoder lambdas read this field only when invoked, not during static initialization;
        /// for bytes 0x12 0x34, ToUInt16 at offset 0 gives 0x1234.
        /// </summary>
        private static readonly IBitConverter converter = new BigEndianConverter();

        /// <summary>
        /// Each enumeration restarts the iterator but yields the same static instances, so a new
        /// DID needs both its property and a yield line here.
        /// </summary>
        public static IEnumerable<DidSpecification> AllDids
        {
            get
            {
                yield return ProductId;
                yield return ProductName;
                yield return VariantId;
                yield return ArticleNumber;
                yield return ProductVersion;
                yield return SoftwareVersion;
                yield return SerialNumber;
                yield return ProfileId;
                yield return ProfileVersion;
                yield return VendorId;
                yield return ProtocolVersion;
            }
        }

        /// <summary>
        /// Drops ProfileId and ProfileVersion, leaving nine entries.
        /// </summary>
        public static IEnumerable<DidSpecification> BootloaderDids => AllDids.Where(d => d.BootloaderUsage != DidUsage.NotUsed);
        /// <summary>
        /// Keeps all eleven entries, since none has ApplicationUsage set to NotUsed.
        /// </summary>
        public static IEnumerable<DidSpecification> ApplicationDids => AllDids.Where(d => d.ApplicationUsage != DidUsage.NotUsed);

        /// <summary>
        /// Reads the first two bytes and prints four uppercase hex digits with a 0x prefix, e.g.
        /// 0x01 0xA3 gives "0x01A3"; later bytes are ignored.
        /// </summary>
        public static DidSpecification ProductId { get; } = new DidSpecification
        {
            Name = "Product Id",
            DataIdentifier = 0x8279,
            Converter = d => $"0x{converter.ToUInt16(d, 0):X4}",
            BootloaderUsage = DidUsage.Mandatory,
            ApplicationUsage = DidUsage.Mandatory,
        };

        /// <summary>
        /// Decodes every byte, so trailing zero bytes stay in the string as NUL characters, and
        /// bytes above 0x7F become '?'.
        /// </summary>
        public static DidSpecification ProductName { get; } = new DidSpecification
        {
            Name = "Product Name",
            DataIdentifier = 0x8280,
            Converter = d => Encoding.ASCII.GetString(d),
            BootloaderUsage = DidUsage.Mandatory,
            ApplicationUsage = DidUsage.Mandatory,
        };

        public static DidSpecification VariantId { get; } = new DidSpecification
        {
            Name = "Variant Id",
            DataIdentifier = 0x8275,
            Converter = d => $"0x{converter.ToUInt16(d, 0):X4}",
            BootloaderUsage = DidUsage.Optional,
            ApplicationUsage = DidUsage.Optional,
        };

        public static DidSpecification ArticleNumber { get; } = new DidSpecification
        {
            Name = "Article Number",
            DataIdentifier = 0x827D,
            Converter = d => Encoding.ASCII.GetString(d),
            BootloaderUsage = DidUsage.Optional,
            ApplicationUsage = DidUsage.Optional,
        };

        /// <summary>
        /// Prints the first four bytes as an unsigned decimal, e.g. 0x00 0x00 0x01 0x02 gives
        /// "258".
        /// </summary>
        public static DidSpecification ProductVersion { get; } = new DidSpecification
        {
            Name = "Product Version",
            DataIdentifier = 0x8281,
            Converter = d => $"{converter.ToUInt32(d, 0)}",
            BootloaderUsage = DidUsage.Mandatory,
            ApplicationUsage = DidUsage.Mandatory,
        };

        public static DidSpecification SoftwareVersion { get; } = new DidSpecification
        {
            Name = "Software Version",
            DataIdentifier = 0x8283,
            Converter = d => Encoding.ASCII.GetString(d),
            BootloaderUsage = DidUsage.Mandatory,
            ApplicationUsage = DidUsage.Mandatory,
        };

        /// <summary>
        /// Among entries used in both modes, this is the only one whose usage differs: optional in
        /// the bootloader, mandatory in the application.
        /// </summary>
        public static DidSpecification SerialNumber { get; } = new DidSpecification
        {
            Name = "Serial Number",
            DataIdentifier = 0x8284,
            Converter = d => Encoding.ASCII.GetString(d),
            BootloaderUsage = DidUsage.Optional,
            ApplicationUsage = DidUsage.Mandatory,
        };

        /// <summary>
        /// Bootloader usage NotUsed keeps this entry, like ProfileVersion, out of BootloaderDids.
        /// </summary>
        public static DidSpecification ProfileId { get; } = new DidSpecification
        {
            Name = "Profile Id",
            DataIdentifier = 0x8276,
            Converter = d => $"{converter.ToUInt32(d, 0)}",
            BootloaderUsage = DidUsage.NotUsed,
            ApplicationUsage = DidUsage.Mandatory,
        };

        /// <summary>
        /// Decoded as a signed 32-bit value, unlike the other four-byte entries, so 0xFF 0xFF 0xFF
        /// 0xFF prints "-1".
        /// </summary>
        public static DidSpecification ProfileVersion { get; } = new DidSpecification
        {
            Name = "Profile Version",
            DataIdentifier = 0x8277,
            Converter = d => $"{converter.ToInt32(d, 0)}",
            BootloaderUsage = DidUsage.NotUsed,
            ApplicationUsage = DidUsage.Optional,
        };

        /// <summary>
        /// Prints four hex digits without a 0x prefix, e.g. 0x00 0x2A gives "002A".
        /// </summary>
        public static DidSpecification VendorId { get; } = new DidSpecification
        {
            Name = "Vendor Id",
            DataIdentifier = 0x8278,
            Converter = d => $"{converter.ToUInt16(d, 0):X4}",
            BootloaderUsage = DidUsage.Mandatory,
            ApplicationUsage = DidUsage.Mandatory,
        };

        public static DidSpecification ProtocolVersion { get; } = new DidSpecification
        {
            Name = "Protocol Version",
            DataIdentifier = 0x820B,
            Converter = d => $"{converter.ToUInt32(d, 0)}",
            BootloaderUsage = DidUsage.Mandatory,
            ApplicationUsage = DidUsage.Mandatory,
        };
    }
}
