/*
 * Connects ConfigBus data items to the ConfigBus application layer, both for reading and writing
 * variables and for sending raw flex commands. Reads branch on the item's read-instruction
 * metadata. Fixed instructions call dedicated application-layer methods or custom commands.
 * Measurement instructions fetch a fixed-length response and cut one value out of it. Every other
 * item is read from the slot given by its address metadata. A sub-item is read through its
 * parent's slot, and its part is then extracted by FlexDataEncoder. Writes always go to the item's
 * slot.
 */
using System;
using System.Linq;
using System.Text;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.DeviceDescription.ConfigBus;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Flex.Devices.ConfigBus.Instructions;

namespace Ralrarex.Common.Flex.Devices.ConfigBus
{
    public class DataItemAccessor : IFlexAccessor, ICanSendFlexCommands
    {
        private readonly IConfigBusApplicationLayer _applicationLayer;

        public DataItemAccessor(IConfigBusApplicationLayer configBusApplicationLayer)
        {
            _applicationLayer = configBusApplicationLayer;
        }

        /// <summary>
        /// Sends flex command.
        /// </summary>
        /// <param name="flexCommand">Flex command to send to the device.</param>
        /// <returns>Response from the device.</returns>
        public byte[] SendCommand(IFlexCommand flexCommand)
        {
            // Commands of any other type are not sent and give null rather than an exception.
            if (flexCommand is not ConfigBusCommand configBusCommand)
                return null;

            byte command = configBusCommand.Command;
            byte commandIdentifier = configBusCommand.CommandIdentifier;
            byte[] parameters = configBusCommand.Parameters;

            return _applicationLayer.SendCustomCommand(command, commandIdentifier, parameters);
        }

        public void WriteVariable(IDataItem item, byte[] data)
        {
            // The slot comes from the item's address metadata. The length is cast to ushort, so
            // the write's length argument only matches arrays shorter than 65536 bytes.
            var slotId = item.GetValue<AddressMetaData, int>();
            var bytesWritten = _applicationLayer.WriteSlot(slotId, (ushort)data.Length, data);
            if (!bytesWritten)
            {
                throw new Exception("Error while writing variable. Application layer returned false.");
            }
        }

        public byte[] ReadVariable(IDataItem item)
        {
            // Measurement, MeasurementPac50 and MeasurementLbfs2 share one path. The instruction
            // value itself, cast to a byte, is sent as the measurement request type.
            var instruction = item.GetValue<FlexInstructionMetaData<ReadInstructions>, ReadInstructions>();

            switch (instruction)
            {
                case ReadInstructions.ProductTypeFeCommand:
                    return _applicationLayer.GetProductType();
                case ReadInstructions.HardwareVersion:
                    return _applicationLayer.GetHardwareVersion();
                case ReadInstructions.SoftwareVersion:
                    return _applicationLayer.GetSoftwareVersion();
                case ReadInstructions.Measurement:
                case ReadInstructions.MeasurementPac50:
                case ReadInstructions.MeasurementLbfs2:
                    return ReadMeasurementValue(item, instruction);
                case ReadInstructions.SerialNumber:
                    return _applicationLayer.ReadSerialNumber();
                case ReadInstructions.ProductionDate:
                    return ReadProductionDate();
                default:
                    // A sub-item has no slot of its own, so the parent's whole slot is read and
                    // the sub-item's part is taken from it.
                    if (item.ParentItem is not null)
                        return ReadConfigBusSubVariable(item);

                    var slotId = item.GetValue<AddressMetaData, int>();
                    var bitLength = item.GetValue<BitLengthMetaData, int>();
                    // Integer division drops leftover bits. For example, 20 bits reads 2 bytes and
                    // 7 bits reads 0 bytes.
                    var bytesToRead = (ushort)(bitLength / 8);
                    return _applicationLayer.ReadSlot(slotId, bytesToRead);
            }
        }

        private byte[] ReadConfigBusSubVariable(IDataItem item)
        {
            var parentItem = item.ParentItem;
            var slotId = parentItem.GetValue<AddressMetaData, int>();
            var bitLength = parentItem.GetValue<BitLengthMetaData, int>();
            var bytesToRead = (ushort)(bitLength / 8);
            // The same bit-length rule applies, but it uses the parent's length, so the whole
            // record is fetched on every sub-item read.
            var slotData = _applicationLayer.ReadSlot(slotId, bytesToRead);
            return FlexDataEncoder.ExtractSubItemData(item, slotData);
        }

        private byte[] ExtractMeasurementValue(byte[] data, int byteIndex, int expectedDataLength, int chunkSize)
        {
            // The length must match exactly, so a response that is too long is rejected as well.
            // If the bit offset plus chunk size goes past the end of the data, Array.Copy throws.
            if (data.Length != expectedDataLength)
            {
                throw new ArgumentException($"Expected response length is {expectedDataLength} bytes but received length is {data.Length} bytes.");
            }

            byte[] measurementValue = new byte[chunkSize];
            Array.Copy(data, byteIndex, measurementValue, 0, measurementValue.Length);

            return measurementValue;
        }

        private byte[] ReadMeasurementValue(IDataItem item, ReadInstructions instructionType)
        {
            var byteIndex = item.GetValue<BitOffsetMetaData, int>() / 8;
            // Lbfs2 expects a 96-byte response split into 2-byte values. The other measurement
            // types expect 63 bytes split into 4-byte values. For example, a bit offset of 32
            // gives byteIndex 4, and a 4-byte chunk then returns response bytes 4 to 7.
            var expectedDataLength = instructionType == ReadInstructions.MeasurementLbfs2 ? 96 : 63;
            var data = _applicationLayer.GetMeasurementValue(expectedDataLength, (byte)instructionType);
            if (data == null)
            {
                throw new InvalidOperationException("Failed to read measurement value.");
            }

            var chunkSize = instructionType == ReadInstructions.MeasurementLbfs2 ? 2 : 4;
            var calibrationOffsetSize = instructionType == ReadInstructions.MeasurementLbfs2 ? 14 : 20;

            // A batch read returns the whole response without the length check, so the caller
            // slices it.
            if (item.GetValue<BatchReadMetaData, bool>())
            {
                return data;
            }

            return ExtractMeasurementValue(data, byteIndex, expectedDataLength, chunkSize);
        }

        private byte[] ReadProductionDate()
        {
            var response = _applicationLayer.SendCustomCommand(254, 10, []);
            // Anything other than exactly 4 bytes gives null. Bytes 0 and 1 hold the year, byte 2
            // the month and byte 3 the day.
            if (response is null || response.Length != 4)
                return null;

            var yearBytes = new byte[2];
            Array.Copy(response, 0, yearBytes, 0, 2);

            // BitConverter uses the host's byte order, which is little-endian on common platforms,
            // and reads the year as a signed 16-bit value.
            int year = BitConverter.ToInt16(yearBytes, 0);
            int month = response[2];
            int day = response[3];

            // The DateTime constructor throws ArgumentOutOfRangeException for an impossible year,
            // month or day, such as month 0.
            DateTime date = new DateTime(year, month, day);

            var dateStringAsBytes = Encoding.ASCII.GetBytes(date.ToString("yyyy-MM-dd"));
            return dateStringAsBytes;
        }
    }
}
