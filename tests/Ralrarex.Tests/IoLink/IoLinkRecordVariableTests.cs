/*
 * Parameters built the way the plugins build them are bound to members of an IODD record and an
 * IODD array, and their values are checked against device memory. Iodd loads a description file
 * found beside the test sources, gives it device ID 70090 and adds the V_Settings record. Setup
 * hands that text and the same device ID, with optional index and byte values to preload, to
 * SensorOnStandIn. Each test wires a parameter to the setup's sync engine and then to its sensor
 * before reading or writing.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Tests.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink;
using Ralrarex.Tests.Devices;
using Xunit;

namespace Ralrarex.Tests.IoLink
{
    /// <summary>
    /// Parameters on a sub-index of an IODD record or array, as the plugins build them, on a sensor
    /// of the master stand-in: the test device with a record V_Settings (index 90, sub-index access)
    /// of a byte (sub-index 1) and a float (sub-index 2).
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class IoLinkRecordVariableTests
    {
        /// <summary>
        /// CallerFilePath fills source with this file's path at build time, so the description is
        /// found from the test sources at ../Import and not from the output folder. Each Replace
        /// acts only if the file holds that exact text. The record is 40 bits long: the float sits
        /// at bit offset 0 and the byte at offset 32.
        /// </summary>
        private static string Iodd([CallerFilePath] string source = "")
            => File.ReadAllText(Path.Combine(Path.GetDirectoryName(source)!, "..", "Import", "TestDevice-IODD1.1.xml"))
                .Replace("deviceId=\"70001\"", "deviceId=\"70090\"").Replace("</VariableCollection>",
                    "<Variable id=\"V_Settings\" index=\"90\" accessRights=\"rw\"><Datatype xsi:type=\"RecordT\" bitLength=\"40\">"
                    + "<RecordItem subindex=\"1\" bitOffset=\"32\"><SimpleDatatype xsi:type=\"UIntegerT\" bitLength=\"8\" /><Name textId=\"TI_Outputs\" /></RecordItem>"
                    + "<RecordItem subindex=\"2\" bitOffset=\"0\"><SimpleDatatype xsi:type=\"Float32T\" /><Name textId=\"TI_Scale\" /></RecordItem>"
                    + "</Datatype><Name textId=\"TI_Scale\" /></Variable></VariableCollection>");

        /// <summary>
        /// Each tuple preloads one index with bytes, and the device ID has to match the 70090
        /// written into the description.
        /// </summary>
        private static SensorOnStandIn Setup(params (int Index, byte[] Value)[] parameters) => new(Iodd(), "RecordDevice", 888, 70090, parameters);

        [Fact]
        public void A_parameter_on_a_record_sub_index_reads_the_device_value_and_writes_an_edited_one_to_that_sub_index()
        {
            using var setup = Setup();
            // The builder yields a float parameter on sub-index 2 of V_Settings, which is the
            // Float32T member.
            var scale = (IFloatParameter)new FloatParameterBuilder<FloatParameter>().WithVariableId("V_Settings").WithSubIndex(2).Build(null);
            scale.SetSyncEngine(setup.SyncEngine);
            scale.AssignDevice(setup.Sensor);
            setup.Device.WriteParameter(90, 1, new byte[] { 7 });
            // Sub-index 1 gets 7 so that the test can later see it untouched. 0x3FC00000 is the
            // big-endian IEEE 754 float 1.5: exponent 0x7F gives 2^0 and mantissa 0x400000 adds
            // one half.
            setup.Device.WriteParameter(90, 2, new byte[] { 0x3F, 0xC0, 0, 0 });
            // The parameter has never been read, so this call fetches sub-index 2 from the device.
            scale.UpdateIfErrorOrUnread();
            var read = scale.Value;

            scale.Value = 2.5f;

            Assert.Equal(1.5f, read);
            // 2.5f is 0x40200000: exponent 0x80 gives 2^1 and mantissa 0x200000 adds a quarter, so
            // 2 × 1.25. The length passed to ReadParameter matches the member's bit length, 32
            // here and 8 below.
            Assert.Equal(new byte[] { 0x40, 0x20, 0, 0 }, setup.Device.ReadParameter(90, 2, 32));
            // The byte on sub-index 1 still reads 7, so the write touched only sub-index 2 and not
            // the whole record.
            Assert.Equal(new byte[] { 7 }, setup.Device.ReadParameter(90, 1, 8));
        }

        [Fact]
        public void The_offline_table_of_a_description_finds_a_record_member_by_its_own_id()
        {
            using var setup = Setup();
            // The table is built from the parsed description alone, with no device access.
            var table = new OfflineIoddTableVariableProvider(setup.Sensor.IoddExt.Iodd, new SensorVariableFactory());

            // A record member is listed under the variable ID followed by _SubIndex and its
            // sub-index.
            Assert.NotNull(table.GetVariable("V_Settings_SubIndex2"));
        }

        [Fact]
        public void A_histogram_on_an_array_finds_its_bins_from_the_first_one_on_and_reads_them_from_the_whole_array()
        {
            // V_Levels: four bytes, no sub-index access, element 1 in the first byte.
            using var setup = Setup((68, new byte[] { 10, 20, 30, 40 }));
            // With the first bin at sub-index 2, elements 2 to 4 become the bins, so the preloaded
            // 10, 20, 30, 40 yield 20, 30 and 40, and element 1 is skipped.
            var histogram = new HistogramParameterSetBuilder<DistanceResettableHistogramParameterSet> { Id = "V_Levels", SubIndexOfFirstBin = 2 }.Build(null);
            histogram.SetSyncEngine(setup.SyncEngine);

            histogram.AssignDevice(setup.Sensor);
            histogram.ForceUpdate();

            Assert.Equal(new ulong[] { 20, 30, 40 }, histogram.GetBinValues().ToArray());
        }
    }
}
