using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using IoLinkMaster.StandIn;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Definitions;
using Ralrarex.Common.Import.IoLink.Loader;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Signals;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// The test device of Import/TestDevice-IODD1.1.xml on a port of the master stand-in: its
    /// parameters, process data and events as the IODD describes them.
    /// </summary>
    public class IoddDeviceTests
    {
        private readonly StandInPort _port = new StandInMaster("M1", 2).Ports[0];
        private readonly Iodd _iodd = LoadIodd();

        private class NoStandardValues : IIoddStandardValues
        {
            public DataItemBase GetItemFromDataTypes(string newValueId, string typeId) => null;
            public DataItemBase GetVariableClone(string id) => null;
            public DataItemBase GetVariableOriginal(string id) => null;
            public EventDescription GetEventDescription(int code) => null;
        }

        private class NoMetaData : IMetaDataBuilder
        {
            public IEnumerable<IMetaData> CreateMetaData(int vendorId, int deviceId, string groupName, DataItemBase item) => Enumerable.Empty<IMetaData>();
        }

        private static Iodd LoadIodd([CallerFilePath] string source = "")
        {
            var file = Path.Combine(Path.GetDirectoryName(source)!, "..", "Import", "TestDevice-IODD1.1.xml");
            var loader = new IoddLoader();
            using var stream = File.OpenRead(file);
            return Iodd.CreateInstance(loader.CreateSourceInfo(stream, IoddFileType.Xml, file), new NoStandardValues(), null, loader);
        }

        [Fact]
        public void A_parameter_is_written_and_read_by_index_and_an_array_element_within_its_parameter()
        {
            var accessor = new PortDataItemAccessor(_port);
            var items = _iodd.Variables.Enumerate().ToDictionary(i => i.Id);
            var setpoint = new UIntegerSensorVariable((UIntegerItem)items["V_Setpoint"], accessor) { Value = 500 };

            setpoint.WriteToDevice();
            Assert.Equal(new byte[] { 0x01, 0xF4 }, _port.ReadParameter(64, 0, 16));
            _port.WriteParameter(64, 0, new byte[] { 0, 42 });
            setpoint.ReadFromDevice();
            Assert.Equal(42UL, setpoint.Value);

            // V_Levels allows no subindex access: element 2 is cut out of and placed into all 4 bytes.
            var level2 = (UIntegerItem)((ArrayItem)items["V_Levels"]).Items[1];
            _port.WriteParameter(68, 0, new byte[] { 1, 2, 3, 4 });
            Assert.Equal(2UL, accessor.Read(level2));
            accessor.Write(level2, 9);
            Assert.Equal(new byte[] { 1, 9, 3, 4 }, _port.ReadParameter(68, 0, 32));
        }

        [Fact]
        public void Process_data_in_is_decoded_into_item_signals_and_a_set_item_is_encoded_into_process_data_out()
        {
            var processDataIn = Observable.FromEventPattern<ProcessDataChangedEventArgs>(h => _port.ProcessDataChanged += h, h => _port.ProcessDataChanged -= h)
                .Select(e => new Sample<ProcessData>(e.EventArgs.ProcessData, DateTime.Now));
            using var pdi = new ProcessDataSignal("PDI", "PDI", null, processDataIn, null);
            var pdo = new ProcessDataOutSignal("SET_PDO", "SET_PDO", null, _port);
            var signals = new IoddSignalFactory(pdi, null, pdo, _iodd, new NoMetaData()).Create().ToDictionary(s => s.Id);
            var distances = new List<int>();
            var switches = new List<bool>();
            ((Signal<int>)signals["PD_In_SubIndex1"]).Subscribe(s => distances.Add(s.Value));
            ((Signal<bool>)signals["PD_In_SubIndex2"]).Subscribe(s => switches.Add(s.Value));

            // Distance: 16 bits from bit 8, signed; switch: bit 0.
            _port.SendProcessDataIn(new byte[] { 0xFF, 0x38, 0x01 });
            _port.SendProcessDataIn(new byte[] { 0x01, 0x2C, 0x00 });
            _port.SendProcessDataIn(new byte[] { 0x00, 0x00, 0x01 }, valid: false);
            ((IWritableSignal<ulong>)signals["SET_PD_Out"]).Write(200);

            Assert.Equal(new[] { -200, 300 }, distances);
            Assert.Equal(new[] { true, false }, switches);
            Assert.False(signals["PD_In_SubIndex1"].IsValid);
            Assert.Equal(new byte[] { 200 }, _port.GetProcessDataOut().Data);
        }

        [Fact]
        public void An_event_the_device_sends_arrives_with_the_severity_its_IODD_gives_the_code()
        {
            var received = new List<Event>();
            ((ISupportEvents)_port).EventsOccured += (s, e) => received.Add(e.Event);

            _port.SendEvent(EventMode.Appears, EventType.Warning, 36000);

            var @event = Assert.Single(received);
            Assert.Equal((EventMode.Appears, 36000), (@event.Mode, @event.Code));
            Assert.Equal(EventSeverity.Warning, _iodd.GetEventDescription(@event.Code).Severity);
        }
    }
}
