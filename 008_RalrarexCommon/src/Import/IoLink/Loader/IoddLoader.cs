/*
 * Reads IODD device description XML in two ways. CreateSourceInfo parses only the header with LINQ
 * to XML and resolves its texts through the primary language table. LoadIoDevice deserializes a
 * whole 1.1 document into the IODevice classes. GetVersion derives the schema from the namespace
 * of the IODevice root, and only a known namespace yields a header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.Import.IoLink.Loader
{
    /// <summary>
    /// Reads IODD files. The schema version is told by the XML namespace of the IODevice root.
    /// </summary>
    public class IoddLoader : IIoddLoader
    {
        /// <summary>
        /// GetVersion compares these strings exactly with the root's namespace; any other namespace
        /// gives Unknown.
        /// </summary>
        public const string Iodd10Namespace = "http://www.io-link.com/IODD/2009/11";
        public const string Iodd11Namespace = IODevice.XmlNamespace;

        /// <summary>
        /// Built once for IODevice and reused by every call.
        /// </summary>
        private static readonly XmlSerializer IoDeviceSerializer = new XmlSerializer(typeof(IODevice));

        /// <summary>
        /// Only the 1.1 schema has classes to read the whole document into; any other version
        /// throws NotSupportedException.
        /// </summary>
        public IODevice LoadIoDevice(Stream openStream, IoddVersion version)
        {
            // Checked before reading, so a rejected version leaves the stream unread.
            if (version != IoddVersion.V11)
            {
                throw new NotSupportedException($"IODD schema version {version} is not supported.");
            }

            return (IODevice)IoDeviceSerializer.Deserialize(openStream);
        }

        /// <summary>
        /// Reads the header of the file. Returns null when the root is not an IODevice of a known
        /// schema, e.g. for a language file that lies in the same package.
        /// </summary>
        public IoddInfo CreateSourceInfo(Stream openStream, IoddFileType sourceType, string filePath, string zipPath = null)
        {
            // Loads the whole stream; malformed XML throws instead of returning null.
            var root = XDocument.Load(openStream).Root;
            var version = GetVersion(root);
            if (version == IoddVersion.Unknown)
            {
                return null;
            }

            // Root is not null here, since GetVersion returns Unknown for a missing root.
            XNamespace ns = root!.Name.Namespace;
            var texts = ReadPrimaryTexts(root.Element(ns + "ExternalTextCollection")?.Element(ns + "PrimaryLanguage"), ns);
            var documentInfo = root.Element(ns + "DocumentInfo");
            // A known root without a device identity throws rather than returning null.
            var identity = root.Element(ns + "ProfileBody")?.Element(ns + "DeviceIdentity")
                           ?? throw new InvalidDataException($"{filePath} has no device identity.");

            // Resolves the textId attribute of the named child through the primary texts. It
            // returns null when the child, the attribute or the text entry is missing.
            string Text(XElement parent, string name)
            {
                var textId = (string)parent?.Element(ns + name)?.Attribute("textId");
                return textId != null && texts.TryGetValue(textId, out var text) ? text : null;
            }

            // A missing releaseDate becomes the smallest DateTime, read with Unspecified kind so
            // no time zone shift applies. A missing vendorId or deviceId attribute makes the int
            // cast throw.
            var info = new IoddInfo
            {
                FilePath = filePath,
                ZipPath = zipPath,
                Type = sourceType,
                Version = version,
                DocumentVersion = (string)documentInfo?.Attribute("version"),
                ReleaseDate = XmlConvert.ToDateTime((string)documentInfo?.Attribute("releaseDate") ?? "0001-01-01", XmlDateTimeSerializationMode.Unspecified),
                VendorId = (int)identity.Attribute("vendorId"),
                DeviceId = (int)identity.Attribute("deviceId"),
                VendorName = (string)identity.Attribute("vendorName"),
                VendorText = Text(identity, "VendorText"),
                VendorUrl = Text(identity, "VendorUrl"),
                VendorLogo = (string)identity.Element(ns + "VendorLogo")?.Attribute("name"),
                DeviceName = Text(identity, "DeviceName"),
                DeviceFamily = Text(identity, "DeviceFamily")
            };

            // Without a variant collection the header lists no variants.
            var variants = identity.Element(ns + "DeviceVariantCollection")?.Elements(ns + "DeviceVariant") ?? Enumerable.Empty<XElement>();
            foreach (var variant in variants)
            {
                info.DeviceVariants.Add(new DeviceVariant(
                    Text(variant, "Name"),
                    Text(variant, "Description"),
                    (string)variant.Attribute("productId"),
                    (string)variant.Attribute("deviceSymbol")));
            }

            return info;
        }

        private static IoddVersion GetVersion(XElement root)
        {
            if (root == null || root.Name.LocalName != "IODevice")
            {
                return IoddVersion.Unknown;
            }

            switch (root.Name.NamespaceName)
            {
                case Iodd10Namespace:
                    return IoddVersion.V10;
                case Iodd11Namespace:
                    return IoddVersion.V11;
                default:
                    return IoddVersion.Unknown;
            }
        }

        private static Dictionary<string, string> ReadPrimaryTexts(XElement primaryLanguage, XNamespace ns)
        {
            var texts = new Dictionary<string, string>();
            // Without a PrimaryLanguage element the table stays empty and every text lookup gives
            // null. A repeated id keeps the later value.
            foreach (var text in primaryLanguage?.Elements(ns + "Text") ?? Enumerable.Empty<XElement>())
            {
                texts[(string)text.Attribute("id")] = (string)text.Attribute("value");
            }

            return texts;
        }
    }
}
