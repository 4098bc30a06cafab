using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using IoLinkMaster.StandIn;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Common.Signals;
using Ralrarex.Tests.Common;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// The test device of Import/TestDevice-IODD1.1.xml on port 1 of the master stand-in, reached
    /// as the program reaches it: master, port, sensor with its IODD, variables, signals, events.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class IoddDeviceTests : IDisposable
    {
        private readonly SensorOnStandIn _setup = new SensorOnStandIn();
        private readonly IIoLinkPort _port;
        private readonly IIoLinkSensor _sensor;

        public IoddDeviceTests()
        {
            _port = _setup.Port;
            _sensor = _setup.Sensor;
        }

        private StandInPort Device => _setup.Device;

        /// <summary>
        /// Disconnects the master and disposes the sync manager after each test.
        /// </summary>
        public void Dispose() => _setup.Dispose();

        [Fact]
        public void A_device_that_comes_up_gets_a_sensor_with_the_identity_it_reports_and_loses_it_when_it_goes()
        {
            Assert.Equal(IoLinkPortState.Operational, _port.State);
            Assert.Equal((888, 70001, IoLinkRevision.V11), (_sensor.VendorId, _sensor.DeviceId, _sensor.DeviceInfo.Revision));
            // 24 bits in make 3 bytes, and 8 bits out make 1 byte.
            Assert.Equal((24, 3, 8, 1), (_sensor.DeviceInfo.PdiBitCount, _sensor.DeviceInfo.PdiByteCount, _sensor.DeviceInfo.PdoBitCount, _sensor.DeviceInfo.PdoByteCount));
            Assert.Null(_sensor.DeviceInfo.ProductName);
            // True because SensorOnStandIn installed the IODD in the data folder before the device
            // came up.
            Assert.True(_sensor.HasIodd);

            Device.Disconnect();

            Assert.Equal(IoLinkPortState.NotConnected, _port.State);
            Assert.Null(_port.Sensor);
        }

        [Fact]
        public void A_parameter_is_written_and_read_by_index_and_a_refused_read_becomes_an_error_state()
        {
            var setpoint = _sensor.GetVariable<ISensorVariable<ulong?>>("V_Setpoint");
            var changes = 0;
            setpoint.ValueChanged += (s, e) => changes++;

            setpoint.Value = 500;
            // WriteToDevice sends 500, which is 0x01F4, to index 64 with the most significant byte
            // first.
            setpoint.WriteToDevice();
            Assert.Equal(new byte[] { 0x01, 0xF4 }, Device.ReadParameter(64, 0, 2));
            // The device changes the parameter behind the program's back; ReadFromDevice then
            // picks up 0x002A = 42.
            Device.WriteParameter(64, 0, new byte[] { 0, 42 });
            setpoint.ReadFromDevice();
            // Two ValueChanged events: one for setting 500 and one for reading 42.
            Assert.Equal((42UL, 2), (setpoint.Value, changes));

            var offset = _sensor.GetVariable<ISensorVariable<long?>>("V_Offset");
            offset.ReadFromDevice();
            Assert.Equal("Failed to read variable V_Offset due to IO Link exception. Index not available (0x8011)", ((IVariableErrorState)offset.State).ErrorText);
        }

        [Fact]
        public void An_array_element_without_subindex_access_is_cut_out_of_and_placed_into_its_parameter()
        {
            // Reads and writes data items straight through the port's parameter API.
            var accessor = new PortDataItemAccessor(_port.PortApi);
            // Items[1] is the second element of V_Levels, which has no subindex access of its own,
            // so it must be cut out of the whole parameter.
            var level2 = (UIntegerItem)((ArrayItem)_sensor.IoddExt.Iodd.Variables.Get("V_Levels")).Items[1];
            // Index 68 holds the whole array, one byte per element, so element 1 is the byte 2.
            Device.WriteParameter(68, 0, new byte[] { 1, 2, 3, 4 });

            Assert.Equal(2UL, accessor.Read(level2));
            // Writing the element changes only its own byte; the other elements keep 1, 3 and 4.
            accessor.Write(level2, 9);
            // Asking for up to 32 bytes returns the 4 that are stored.
            Assert.Equal(new byte[] { 1, 9, 3, 4 }, Device.ReadParameter(68, 0, 32));
        }

        [Fact]
        public void Process_data_in_is_decoded_into_item_signals_and_a_set_item_is_encoded_into_process_data_out()
        {
            // Signals are keyed by id so the process data items can be picked by name.
            var signals = _sensor.GetSignals().ToDictionary(s => s.Id);
            var distances = new List<int>();
            var switches = new List<bool>();
            ((Signal<int>)signals["PD_In_SubIndex1"]).Subscribe(s => distances.Add(s.Value));
            ((Signal<bool>)signals["PD_In_SubIndex2"]).Subscribe(s => switches.Add(s.Value));

            // Distance: 16 bits from bit 8, signed; switch: bit 0.
            Device.SendProcessDataIn(new byte[] { 0xFF, 0x38, 0x01 });
            // The first frame gives 0xFF38 = -200 with the switch set; this one gives 0x012C = 300
            // with bit 0 clear, so the switch is false.
            Device.SendProcessDataIn(new byte[] { 0x01, 0x2C, 0x00 });
            // A frame marked invalid adds no value to either list, but it leaves the distance
            // signal invalid.
            Device.SendProcessDataIn(new byte[] { 0x00, 0x00, 0x01 }, valid: false);
            ((IWritableSignal<ulong>)signals["SET_PD_Out"]).Write(200);

            Assert.Equal(new[] { -200, 300 }, distances);
            Assert.Equal(new[] { true, false }, switches);
            Assert.False(signals["PD_In_SubIndex1"].IsValid);
            // The 200 written to SET_PD_Out lands in the single byte of process data out.
            Assert.Equal(new byte[] { 200 }, Device.GetProcessDataOut().Data);
        }

        [Fact]
        public void Process_data_out_sent_to_the_device_is_decoded_into_its_item_signals()
        {
            var signals = _sensor.GetSignals().ToDictionary(s => s.Id);
            var outputs = new List<uint>();
            ((Signal<uint>)signals["PD_Out"]).Subscribe(s => outputs.Add(s.Value));

            ((IWritableSignal<ulong>)signals["SET_PD_Out"]).Write(200);

            // PD_Out decodes the process data out sent to the device, so one write yields one 200.
            Assert.Equal(new[] { 200u }, outputs);
        }

        [Fact]
        public void The_analog_output_signal_writes_an_integer_process_data_out_item_into_the_ports_process_data_out()
        {
            // The device's process data out as an analog output's: a record whose sub-index 1 is an integer.
            var iodd = Regex.Replace(File.ReadAllText(SensorOnStandIn.IoddFile()).Replace("deviceId=\"70001\"", "deviceId=\"70003\""),
                "<ProcessDataOut id=\"PD_Out\" bitLength=\"8\">\\s*<Datatype xsi:type=\"UIntegerT\" bitLength=\"8\" />",
                "<ProcessDataOut id=\"PO_ProcessDataOut1\" bitLength=\"8\"><Datatype xsi:type=\"RecordT\" bitLength=\"8\"><RecordItem subindex=\"1\" bitOffset=\"0\">" +
                "<SimpleDatatype xsi:type=\"IntegerT\" bitLength=\"8\" /><Name textId=\"TI_PDOut\" /></RecordItem></Datatype>");
            // The IODD above is installed under its own name and device id 70003, so it is matched
            // apart from the unchanged test device.
            using var setup = new SensorOnStandIn(iodd, "TestDeviceAo", 888, 70003);
            // Built without a device and bound to the sensor afterwards through AssignDevice.
            var output = (AnalogUiNumericPdoSignal)AnalogUiNumericPdoSignal.GetBuilder().Build(null);

            output.AssignDevice(setup.Sensor);
            // -5 as a signed 8-bit integer is 0xFB, the byte checked in process data out.
            output.Write(-5);

            Assert.Equal(new byte[] { 0xFB }, setup.Device.GetProcessDataOut().Data);
        }

        [Fact]
        public void An_event_the_device_sends_reaches_the_sensor_with_the_severity_its_IODD_gives_the_code()
        {
            var received = new List<Event>();
            _sensor.EventOccurred += (s, e) => received.Add(e.Event);

            Device.SendEvent(EventMode.Appears, EventType.Warning, 36000);

            var @event = Assert.Single(received);
            Assert.Equal((EventMode.Appears, 36000), (@event.Mode, @event.Code));
            Assert.Equal(EventSeverity.Warning, _sensor.IoddExt.Iodd.GetEventDescription(@event.Code).Severity);
        }
    }
}
