/*
 * Checks how an IODD device description becomes data items and how those items convert and check
 * values. The first test loads the XML file beside this source through IoddLoader, builds an Iodd
 * whose standard values resolve nothing, and checks its variables, process data, events, variants
 * and texts. The other tests build items directly to check range validation, byte conversion at
 * bit offsets, and the time and date codecs. Each test makes its own loader or items, so no state
 * carries from one test to another.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Import.IoLink.Loader;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Import.IoLink.Utils;
using Xunit;

namespace Ralrarex.Tests.Import
{
    public class DataItemTests
    {
        /// <summary>
        /// Every lookup returns null, so the Iodd and DataItemFactory built with it get no items,
        /// clones or event descriptions from standard definitions, and only the file's own
        /// definitions show.
        /// </summary>
        private class NoStandardValues : IIoddStandardValues
        {
            public DataItemBase GetItemFromDataTypes(string newValueId, string typeId) => null;
            public DataItemBase GetVariableClone(string id) => null;
            public DataItemBase GetVariableOriginal(string id) => null;
            public EventDescription GetEventDescription(int code) => null;
        }

        /// <summary>
        /// CallerFilePath fills in the path of this source file at compile time, so the XML is
        /// found beside the test source rather than in the build output.
        /// </summary>
        private static string TestFile([CallerFilePath] string source = "")
            => Path.Combine(Path.GetDirectoryName(source)!, "TestDevice-IODD1.1.xml");

        [Fact]
        public void ImportsIoddFileIntoDataItems()
        {
            var loader = new IoddLoader();
            IoddInfo info;
            using (var stream = File.OpenRead(TestFile()))
            {
                info = loader.CreateSourceInfo(stream, IoddFileType.Xml, TestFile());
            }

            var iodd = Iodd.CreateInstance(info, new NoStandardValues(), null, loader);
            // ToDictionary throws on a repeated key, so this line also requires every variable id
            // in the file to be unique.
            var items = iodd.Variables.Enumerate().ToDictionary(i => i.Id);

            var setpoint = Assert.IsType<UIntegerItem>(items["V_Setpoint"]);
            Assert.Equal(("Setpoint", 64, 16, Access.ReadWrite, "100"), (setpoint.Name, setpoint.Index, setpoint.BitLength, setpoint.AccessRights, setpoint.DefaultValue));
            Assert.Equal("Off", Assert.Single(setpoint.ValueItems).Name);
            // Min and Max span all the entries: the single value 0 and the range 10..1000 give
            // 0..1000, while IsValid still rejects the gap between them, as the theory below shows
            // with 5.
            Assert.Equal((0UL, 1000UL), (setpoint.Range.Min, setpoint.Range.Max));
            // A type referenced by id is cloned under the variable's id with its range.
            var offset = Assert.IsType<IntegerItem>(items["V_Offset"]);
            Assert.Equal((-500L, 500L), (offset.Range.Min, offset.Range.Max));
            Assert.Equal(DataType.String, items["V_Tag"].DataType);
            Assert.Equal(StringItem.EncodingEnum.ASCII, ((StringItem)items["V_Tag"]).Encoding);
            // Array elements take the array's index and rights; element 1 sits in the highest bits.
            var levels = Assert.IsType<ArrayItem>(items["V_Levels"]);
            Assert.Equal(32, levels.BitLength);
            // Four 8-bit elements fill 32 bits from the top, so element n sits at (4 - n) * 8:
            // element 2 gives (4 - 2) * 8 = 16.
            Assert.Equal(new[] { 24, 16, 8, 0 }, levels.Items.Select(i => (int)i.GetBitOffset()));
            Assert.All(levels.Items, i => Assert.Equal((68, Access.ReadWrite, levels), (i.Index, i.AccessRights, i.ParentItem)));
            // Element names are numbered from 1, so Items[1] is the second element.
            Assert.Equal("Levels [2]", levels.Items[1].Name);

            // Process data layout: record items keep the bit offsets of the file.
            var processDataIn = Assert.IsType<RecordItem>(Assert.Single(iodd.ProcessDataIn.Enumerate()));
            Assert.Equal(("Process data in", 24), (processDataIn.Name, processDataIn.BitLength));
            // Distance has no access restriction in the file and so reads Unknown, while Switch
            // keeps its read-only restriction.
            Assert.Equal(new[] { ("Distance", 8, Access.Unknown), ("Switch", 0, Access.ReadOnly) },
                processDataIn.Items.Select(i => (i.Name, (int)i.RecordInfo.BitOffset, i.AccessRights)));
            Assert.Equal(8, Assert.Single(iodd.ProcessDataOut.Enumerate()).BitLength);

            // Code 36000 is defined in the file as a warning; an undefined code such as 1 gives
            // null rather than throwing.
            Assert.Equal(EventSeverity.Warning, iodd.GetEventDescription(36000).Severity);
            Assert.Null(iodd.GetEventDescription(1));
            Assert.Equal("td-icon.png", iodd.GetDeviceVariant("TD-100").deviceIcon);
            // A text id with no definition reads back as the id itself in square brackets.
            Assert.Equal(("Standard variant", "[TI_None]"), (iodd.ReadValue(new TextRefT { textId = "TI_VariantDesc" }), iodd.ReadValue(new TextRefT { textId = "TI_None" })));
            var factory = new DataItemFactory(new TextRefTable(Array.Empty<TextDefinitionT>()), new NoStandardValues());
            // A reference to an undefined datatype yields an UnknownItem instead of an exception.
            Assert.IsType<UnknownItem>(factory.CreateDataItem("V_Missing", new DatatypeRefT { datatypeId = "DT_None" }));
        }

        [Theory]
        // Single value 0 and range 10..1000 of a 16-bit unsigned item.
        [InlineData("u16", 0UL, true)]
        [InlineData("u16", 5UL, false)]
        [InlineData("u16", 1000, true)]
        [InlineData("u16", -1, false)]
        [InlineData("u16", 10.5, false)]
        [InlineData("u16", "abc", false)]
        // Without values or ranges an 8-bit signed item takes -128..127.
        [InlineData("i8", -128L, true)]
        [InlineData("i8", 128L, false)]
        [InlineData("f", 2.5f, true)]
        [InlineData("f", 2.6f, false)]
        public void RangeAcceptsValuesOfItsEntries(string type, object value, bool valid)
        {
            NumericalItemBase item = type switch
            {
                "u16" => new UIntegerItem("u", new UIntegerT { bitLength = 16 }),
                "i8" => new IntegerItem("i", new IntegerT { bitLength = 8 }),
                _ => new FloatItem("f", new Float32T())
            };
            // Only u16 and f get entries; i8 keeps none, so its range comes from its bit length
            // alone.
            if (type == "u16")
            {
                item.ValueItems.Add(new UIntegerValueItem(0, "Off"));
                item.Ranges.Add(new UIntegerValueRange("On", 10, 1000));
            }
            else if (type == "f")
            {
                item.Ranges.Add(new FloatValueRange(null, 0.5f, 2.5f));
            }

            // This runs after the Adds, so the entries are in place when the range is built.
            item.SetRange(RangeBuilder.Create(item));

            // Traces: 5 is neither 0 nor within 10..1000, so it is false; 1000 is the inclusive
            // upper bound, so it is true; -1, 10.5 and "abc" give false rather than throwing; 2.6f
            // lies above the 2.5f bound.
            Assert.Equal(valid, item.Range.IsValid(value));
        }

        [Fact]
        public void ConvertsValuesAtTheirBitOffsets()
        {
            var int16 = new IntegerItem("i", new IntegerT { bitLength = 16 });
            // The bytes are big-endian: 0xFFFE as a 16-bit two's complement value is -2.
            Assert.Equal(-2L, int16.FromBytes(new byte[] { 0xFF, 0xFE }, 0));
            Assert.Equal(new byte[] { 0xFF, 0xFE }, int16.ToBytes(-2L));
            // Offsets count from the end of the buffer: bits 8..15 of AB CD are AB.
            var uint8 = new UIntegerItem("u", new UIntegerT { bitLength = 8 });
            Assert.Equal(0xABUL, uint8.FromBytes(new byte[] { 0xAB, 0xCD }, 8));
            // Offset 0 is the lowest bit of the last byte, 0x01, so it reads true; offset 8 lands
            // in the first byte, 0x00, and reads false.
            Assert.Equal(true, new BooleanItem("b").FromBytes(new byte[] { 0x00, 0x01 }, 0));
            Assert.Equal(false, new BooleanItem("b").FromBytes(new byte[] { 0x00, 0x01 }, 8));

            var float32 = new FloatItem("f", new Float32T());
            // This is the IEEE 754 single-precision value of 1.5, written big-endian.
            Assert.Equal(new byte[] { 0x3F, 0xC0, 0, 0 }, float32.ToBytes(1.5f));
            Assert.Equal(1.5f, float32.FromBytes(new byte[] { 0x3F, 0xC0, 0, 0 }, 0));

            var text = new StringItem("s", new StringT { fixedLength = 4, encoding = CharacterEncodingT.USASCII });
            // With a fixed length of 4, shorter text is padded with zero bytes and longer text is
            // cut to four bytes, so "abcdef" is written as "abcd".
            Assert.Equal(new byte[] { 0x61, 0x62, 0, 0 }, text.ToBytes("ab"));
            Assert.Equal(new byte[] { 0x61, 0x62, 0x63, 0x64 }, text.ToBytes("abcdef"));
            // Offset 8 skips the trailing 0x7F; the four bytes before it, 61 62 00 00, read as
            // "ab" with the zero padding dropped.
            Assert.Equal("ab", text.FromBytes(new byte[] { 0x61, 0x62, 0, 0, 0x7F }, 8));

            // A string is not parsed into a number: passing one to an integer item throws.
            Assert.Throws<ArgumentException>(() => int16.ToBytes("12"));
        }

        [Fact]
        public void TimesUseTheEraOfTheirSeconds()
        {
            // The first four bytes hold whole seconds (1) and the last four a binary fraction of a
            // second: 0x80000000 / 2^32 = 0.5, so the total is 1.5 s.
            Assert.Equal(TimeSpan.FromSeconds(1.5), IoLinkVariableDataConverter.BytesToTimeSpan(new byte[] { 0, 0, 0, 1, 0x80, 0, 0, 0 }));
            Assert.Equal(new byte[] { 0, 0, 0, 1, 0x80, 0, 0, 0 }, IoLinkVariableDataConverter.TimeSpanToBytes(TimeSpan.FromSeconds(1.5)));

            // Instants from 1984 on and after the 2036 wrap both read back as written.
            foreach (var time in new[] { new DateTime(2024, 1, 2, 3, 4, 5, 500), new DateTime(2040, 6, 1) })
            {
                Assert.Equal(time, IoLinkVariableDataConverter.BytesToDateTime(IoLinkVariableDataConverter.DateTimeToBytes(time), 0));
            }

            // An early 1900 instant has few seconds, so it is read in the era after the wrap.
            var early = IoLinkVariableDataConverter.BytesToDateTime(IoLinkVariableDataConverter.DateTimeToBytes(new DateTime(1900, 1, 1, 0, 0, 1)), 0);
            // The wrap falls 2^32 seconds after 1900-01-01, at 2036-02-07 06:28:16, so one second
            // past 1900 reads back as 06:28:17.
            Assert.Equal(new DateTime(2036, 2, 7, 6, 28, 17), early);
        }

        [Fact]
        public void IoddTimeTextsReadBackAsWritten()
        {
            // A negative day part makes the time part negative too.
            Assert.Equal(TimeSpan.FromHours(-26), TimeSpanUtils.ParseFromIoddFormat("-1 02:00:00"));
            // Fractional seconds, a negative span and a span of several days must all survive the
            // text format.
            foreach (var span in new[] { TimeSpan.FromSeconds(10.5), TimeSpan.FromSeconds(-10.5), new TimeSpan(2, 3, 4, 5) })
            {
                Assert.Equal(span, TimeSpanUtils.ParseFromIoddFormat(TimeSpanUtils.ToIoddFormatString(span)));
            }

            // Unparseable text gives false rather than throwing.
            Assert.False(TimeSpanUtils.TryParseFromIoddFormat("ten seconds", out _));
            var time = new DateTime(2024, 1, 2, 3, 4, 5, 6);
            // The 6 ms part must survive the round trip, so the date format keeps milliseconds.
            Assert.Equal(time, TimeUtils.ParseFromIoddFormat(TimeUtils.ToIoddFormatString(time)));
        }
    }
}
