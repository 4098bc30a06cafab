/*
 * Builds SDL sensor variables from data items with the SDL SensorVariableFactory and drives them
 * against StoringClient, a dictionary keyed by data identifier. Values start from the item's
 * default. Reads and writes go to the item's index, with numbers stored most significant byte
 * first. An array item gets no variable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Sdl.Devices;
using Xunit;

namespace Ralrarex.Tests.Devices
{
    /// <summary>
    /// Variables of an SDL device: built from data items, read and written through the SDL client
    /// by the item's index, numbers most significant byte first.
    /// </summary>
    public class SdlVariableTests
    {
        [Fact]
        public void Sdl_variables_start_from_the_default_and_read_and_write_by_data_identifier()
        {
            var client = new StoringClient();
            // Fully qualified because a SensorVariableFactory is also reachable through the
            // IO-Link variables namespace imported above.
            var factory = new Ralrarex.Common.Sdl.Devices.SensorVariableFactory();
            var offsetItem = new IntegerItem("V_Offset", new IntegerT { bitLength = 16 }) { Index = 0x0120, AccessRights = Access.ReadWrite, DefaultValue = "5" };
            var offset = (IntegerSensorVariable)factory.Create(offsetItem, client);
            var gain = (FloatSensorVariable)factory.Create(new FloatItem("V_Gain", new Float32T()) { Index = 0x0121, AccessRights = Access.ReadWrite }, client);

            // Before any read, the value is the item's DefaultValue, parsed from "5".
            Assert.Equal(5, offset.Value);
            // 0xFF38 read as a signed 16-bit value, most significant byte first, is -200.
            client.Data[0x0120] = new byte[] { 0xFF, 0x38 };
            Assert.True(offset.ReadFromDevice());
            Assert.Equal(-200, offset.Value);

            offset.Value = 300;
            offset.WriteToDevice();
            gain.Value = 1.5f;
            gain.WriteToDevice();
            // 300 is 0x012C, written as the item's two bytes.
            Assert.Equal(new byte[] { 0x01, 0x2C }, client.Data[0x0120]);
            // 1.5f in IEEE 754 single precision, most significant byte first.
            Assert.Equal(new byte[] { 0x3F, 0xC0, 0x00, 0x00 }, client.Data[0x0121]);
            // The factory returns null for an array item rather than a variable.
            Assert.Null(factory.Create(new UnknownItem("V_Raw", "ArrayT") { DataType = DataType.Array }, client));
        }

        /// <summary>
        /// Keeps what is written per data identifier and answers reads from it.
        /// </summary>
        private class StoringClient : ISdlClient
        {
            /// <summary>
            /// A read of an identifier never written throws KeyNotFoundException from the
            /// dictionary.
            /// </summary>
            public Dictionary<int, byte[]> Data { get; } = new();

            public byte[] ReadDataByIdentifier(int id) => Data[id];
            public void WriteDataByIdentifier(int id, byte[] data) => Data[id] = data;
            public byte[] RoutineControlStart(int routineId, byte[] args) => throw new NotSupportedException();
            public void RoutineControlStop(int routineId, byte[] args) => throw new NotSupportedException();
            public byte[] RoutineControlRequestResults(int routineId, byte[] args) => throw new NotSupportedException();
            public Task<byte[]> ReadDataByIdentifierAsync(int id) => throw new NotSupportedException();
            public Task WriteDataByIdentifierAsync(int id, byte[] data) => throw new NotSupportedException();
            public Task<byte[]> RoutineControlStartAsync(int routineId, byte[] args) => throw new NotSupportedException();
            public Task RoutineControlStopAsync(int routineId, byte[] args) => throw new NotSupportedException();
            public Task<byte[]> RoutineControlRequestResultsAsync(int routineId, byte[] args) => throw new NotSupportedException();
            public void GotoExtendedSession() => throw new NotSupportedException();
        }
    }
}
