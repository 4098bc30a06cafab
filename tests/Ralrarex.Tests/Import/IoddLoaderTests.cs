/*
 * Checks IoddLoader on the schema objects it deserializes, before any data items are built. The
 * main test reads the shared test file twice: first through CreateSourceInfo for the identity used
 * in indexing, then through LoadIoDevice with the version that the info reported. It then walks
 * variables, datatypes, process data, events, physical layer and texts. The other tests feed small
 * in-memory documents to show which schemas give no info at all, and that an IODD 1.0 document can
 * be indexed but not loaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.Loader;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Xunit;

namespace Ralrarex.Tests.Import
{
    public class IoddLoaderTests
    {
        private readonly IoddLoader _loader = new IoddLoader();

        private static string TestFile([CallerFilePath] string source = "")
            => Path.Combine(Path.GetDirectoryName(source)!, "TestDevice-IODD1.1.xml");

        /// <summary>
        /// The text is wrapped as UTF-8 bytes in a stream, so a document can be tested without a
        /// file.
        /// </summary>
        private static Stream Xml(string text) => new MemoryStream(Encoding.UTF8.GetBytes(text));

        [Fact]
        public void ImportsIoddFileIntoDeviceDescription()
        {
            IoddInfo info;
            using (var stream = File.OpenRead(TestFile()))
            {
                info = _loader.CreateSourceInfo(stream, IoddFileType.Xml, TestFile());
            }

            // Identity, with texts resolved from the primary language.
            Assert.Equal(IoddVersion.V11, info.Version);
            Assert.Equal((888, 70001, "Test Vendor"), (info.VendorId, info.DeviceId, info.VendorName));
            Assert.Equal(("TD-100 distance sensor", "Distance", "test-logo.png"), (info.DeviceName, info.DeviceFamily, info.VendorLogo));
            Assert.Equal((new DateTime(2024, 3, 15), "V1.2"), (info.ReleaseDate, info.DocumentVersion));
            var variant = Assert.Single(info.DeviceVariants);
            Assert.Equal(("TD-100", "Standard variant", "TD-100", "td-pic.png"), (variant.Name, variant.Description, variant.ProductId, variant.DeviceSymbol));

            IODevice device;
            // A fresh stream is needed here, since the first one was read and disposed by
            // CreateSourceInfo.
            using (var stream = File.OpenRead(TestFile()))
            {
                // The version from the source info chooses the schema used to deserialize the
                // document.
                device = _loader.LoadIoDevice(stream, info.Version);
            }

            // Parameters with their data types and ranges.
            var function = device.ProfileBody.DeviceFunction;
            var variables = function.VariableCollection.Variable.ToDictionary(v => v.id);
            var setpoint = variables["V_Setpoint"];
            // At this level names stay as text ids, such as TI_Setpoint, and are not resolved to
            // text.
            Assert.Equal((64, AccessRightsT.rw, "100", "TI_Setpoint"), (setpoint.index, setpoint.accessRights, setpoint.defaultValue, setpoint.Name.textId));
            var uInteger = Assert.IsType<UIntegerT>(setpoint.Item);
            Assert.Equal(16, uInteger.bitLength);
            // Items keeps the entries in file order: [0] is the single value 0 and [1] is the
            // range 10..1000.
            Assert.Equal(0UL, Assert.IsType<UIntegerValueT>(uInteger.Items[0]).value);
            var uRange = Assert.IsType<UIntegerValueRangeT>(uInteger.Items[1]);
            Assert.Equal((10UL, 1000UL), (uRange.lowerValue, uRange.upperValue));
            // The variable holds only a reference to DT_Offset; its range sits on the one datatype
            // in the datatype collection.
            Assert.Equal("DT_Offset", Assert.IsType<DatatypeRefT>(variables["V_Offset"].Item).datatypeId);
            var offsetType = Assert.IsType<IntegerT>(Assert.Single(function.DatatypeCollection.Datatype));
            Assert.Equal((-500L, 500L), (((IntegerValueRangeT)offsetType.Items[0]).lowerValue, ((IntegerValueRangeT)offsetType.Items[0]).upperValue));
            Assert.Equal(2.5f, ((Float32ValueRangeT)Assert.IsType<Float32T>(variables["V_Gain"].Item).Items[0]).upperValue);
            var tag = Assert.IsType<StringT>(variables["V_Tag"].Item);
            Assert.Equal((16, CharacterEncodingT.USASCII), (tag.fixedLength, tag.encoding));
            var levels = Assert.IsType<ArrayT>(variables["V_Levels"].Item);
            Assert.Equal((4, false, 8), (levels.count, levels.subindexAccessSupported, Assert.IsType<UIntegerT>(levels.Item).bitLength));
            // The standard variable reference is kept apart from the variables and carries only
            // its id.
            Assert.Equal("V_VendorName", Assert.Single(function.VariableCollection.StdVariableRef).id);

            // Process data layout.
            var processData = Assert.Single(function.ProcessDataCollection.ProcessData);
            Assert.Equal(24, processData.ProcessDataIn.bitLength);
            var record = Assert.IsType<RecordT>(processData.ProcessDataIn.Item);
            // Subindex 1 sits at bit 8 and subindex 2 at bit 0 of the 24-bit record.
            Assert.Equal(new[] { (1, 8), (2, 0) }, record.RecordItem.Select(r => ((int)r.subindex, (int)r.bitOffset)));
            Assert.IsType<IntegerT>(record.RecordItem[0].Item);
            // The Specified flag is false when the file has no restriction attribute, so the first
            // record item has no restriction.
            Assert.False(record.RecordItem[0].accessRightRestrictionSpecified);
            Assert.IsType<BooleanT>(record.RecordItem[1].Item);
            Assert.Equal(AccessRightsT.ro, record.RecordItem[1].accessRightRestriction);
            Assert.Equal(8, Assert.IsType<UIntegerT>(processData.ProcessDataOut.Item).bitLength);
            Assert.Equal(IOLinkPhysicalLayerTBitrate.COM2, device.CommNetworkProfile.TransportLayers.PhysicalLayer.bitrate);
            Assert.Equal(EventDescTType.Warning, Assert.Single(function.EventCollection.Event).type);

            // Texts in the primary and further languages.
            var texts = device.ExternalTextCollection;
            Assert.Equal("en", texts.PrimaryLanguage.lang);
            Assert.Equal("Distance", texts.PrimaryLanguage.Text.Single(t => t.id == "TI_Distance").value);
            // Language[0] is the first further language after the primary one.
            Assert.Equal(("de", "Schaltpunkt"), (texts.Language[0].lang, texts.Language[0].Text[0].value));
        }

        [Theory]
        // A language file of a package, an unknown namespace and a document that is no IODD.
        [InlineData("<ExternalTextDocument xmlns=\"http://www.io-link.com/IODD/2010/10\" />")]
        [InlineData("<IODevice xmlns=\"http://www.io-link.com/IODD/2099/01\" />")]
        [InlineData("<IODevice />")]
        public void SourceInfoOfUnknownSchemaIsNull(string xml)
        {
            // An unknown schema gives null rather than an exception, whether it is a language
            // file, an unknown namespace or a document without a namespace, even inside a package.
            Assert.Null(_loader.CreateSourceInfo(Xml(xml), IoddFileType.Zip, "entry.xml", "package.zip"));
        }

        [Fact]
        public void OlderSchemaIsIndexedButNotLoaded()
        {
            // The 2009/11 namespace marks the older schema that the loader reports as V10.
            const string iodd10 = "<IODevice xmlns=\"http://www.io-link.com/IODD/2009/11\"><DocumentInfo version=\"V1\" releaseDate=\"2010-01-02\" />"
                                + "<ProfileBody><DeviceIdentity vendorId=\"1\" deviceId=\"2\" vendorName=\"Old\" /></ProfileBody></IODevice>";

            var info = _loader.CreateSourceInfo(Xml(iodd10), IoddFileType.Xml, "old.xml");

            Assert.Equal((IoddVersion.V10, 1, 2, "Old"), (info.Version, info.VendorId, info.DeviceId, info.VendorName));
            // No device name is read from this document.
            Assert.Null(info.DeviceName);
            // Loading fails for V10 and Unknown alike, so callers must check the version from the
            // source info before they call LoadIoDevice.
            Assert.Throws<NotSupportedException>(() => _loader.LoadIoDevice(Xml(iodd10), IoddVersion.V10));
            Assert.Throws<NotSupportedException>(() => _loader.LoadIoDevice(Xml(iodd10), IoddVersion.Unknown));
        }
    }
}
