/*
 * Reads and writes Slim data items one byte at a time through the protocol's memory access. For
 * each item, its memory area and address metadata choose a control byte: low or high RAM or
 * EEPROM, split at 0x100. The address byte sent is the low 8 bits of the address. Combined items
 * are spread over several sub-items, which are accessed in list order with a 100 ms pause after
 * each. Composite children read their parent's byte and extract their own bits from it. The item
 * with id "Measurement" is read through a protocol command instead of memory. A failed write is
 * logged and raised as an exception.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.DeviceDescription.Slim;
using Ralrarex.Common.Flex.Protocol.DataLink.Slim;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Flex.Devices.MetaData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.Flex.Import.Accessors;

namespace Ralrarex.Common.Flex.Devices.Slim
{
    public class DataItemAccessor : IFlexAccessor
    {
        private static ILogger Logger => Logger<DataItemAccessor>.Create();
        private readonly ISlimProtocol _slimProtocol;

        public DataItemAccessor(ISlimProtocol slimProtocol)
        {
            _slimProtocol = slimProtocol;
        }

        /// <summary>
        /// A combined item writes one byte of data per sub-item. Any other item writes only
        /// data[0], so extra bytes are ignored and an empty array throws IndexOutOfRangeException.
        /// </summary>
        public void WriteVariable(IDataItem item, byte[] data)
        {
            if (IsCombinedVariable(item))
            {
                WriteCombinedVariable(item, data);
                return;
            }

            WriteMemoryInternal(GetWriteControlByte(item), GetAddressByte(item), data[0]);
        }

        /// <summary>
        /// The checks run in a fixed order: composite child, then the "Measurement" id, then
        /// combined, then a plain single-byte read. Only the command reply and combined reads can
        /// return more than one byte.
        /// </summary>
        public byte[] ReadVariable(IDataItem item)
        {
            var data = new List<byte>();
            byte received;
            if (item.ParentItem is ICompositeDataItem)
            {
                received = ReadCompositeVariable(item);
            }
            else
            {
                // This bypasses memory access and returns the command's reply unchanged. Its
                // length is whatever the protocol returns.
                if (item.Id.Equals("Measurement"))
                    return _slimProtocol.ExecuteCommand(0xc8, 20000, 2);

                if (IsCombinedVariable(item))
                    return ReadCombinedVariable(item);

                received = _slimProtocol.ReadMemory(GetReadControlByte(item), GetAddressByte(item));
            }

            data.Add(received);
            return data.ToArray();
        }

        /// <summary>
        /// The byte is read at the parent's address, but the control byte comes from the child's
        /// own area and address metadata. The child's bits are then cut out of that byte. An empty
        /// or null extraction throws instead of returning a default.
        /// </summary>
        public byte ReadCompositeVariable(IDataItem item)
        {
            byte byteAddress = GetAddressByte(item.ParentItem);

            byte byteToExtract = _slimProtocol.ReadMemory(GetReadControlByte(item), byteAddress);

            // Slim specific
            byte[] data = FlexDataEncoder.ExtractSubItemData(item, new[] { byteToExtract });

            if (data is null || data.Length == 0)
            {
                throw new Exception("Extracted data is empty or null.");
            }

            return data[0];
        }

        /// <summary>
        /// Returns one byte per sub-item, in list order, so an empty sub-item list yields an empty
        /// array. Each read is followed by a 100 ms pause.
        /// </summary>
        private byte[] ReadCombinedVariable(IDataItem item)
        {
            List<byte> read = new List<byte>();
            if (item is null)
                throw new Exception("No data item defined.");
            
            foreach (var combinedItem in item.GetValue<ItemsToCombineMetaData, List<IDataItem>>())
            {
                read.Add(_slimProtocol.ReadMemory(GetReadControlByte(combinedItem), GetAddressByte(combinedItem)));
                Thread.Sleep(100);
            }

            return read.ToArray();
        }

        /// <summary>
        /// data must hold at least as many bytes as there are sub-items, otherwise indexing throws
        /// partway through. Sub-items written before that point keep their new values, and surplus
        /// bytes are ignored.
        /// </summary>
        private void WriteCombinedVariable(IDataItem item, byte[] data)
        {
            List<IDataItem> items = item.GetValue<ItemsToCombineMetaData, List<IDataItem>>();
            int dataIndex = 0;

            foreach (var combinedItem in items)
            {
                var dataByte = data[dataIndex++];
                WriteMemoryInternal(GetWriteControlByte(combinedItem), GetAddressByte(combinedItem), dataByte);
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Turning a false result into an exception stops combined writes at the first failing
        /// sub-item.
        /// </summary>
        private void WriteMemoryInternal(MemoryAreaControlByte controlByte, byte address, byte data)
        {
            var isSuccessful = _slimProtocol.WriteMemory(controlByte, address, data);
            if (!isSuccessful)
            {
                Logger.Error($"Writing failed: address 0x{address:X2}, value 0x{data:X2}");
                throw new Exception($"Writing failed, address 0x{address:X2}, value 0x{data:X2}");
            }
        }
        
        /// <summary>
        /// Example: an EEPROM item at 0x1A8 gives ReadHighEeprom, and one at 0x0A8 gives
        /// ReadLowEeprom. An Undefined or unknown area throws ArgumentOutOfRangeException.
        /// </summary>
        private MemoryAreaControlByte GetReadControlByte(IDataItem item)
        {
            var memoryArea = item.GetValue<MemoryAreaMetaData, MemoryArea>();
            var address = item.GetValue<AddressMetaData, int>();
            switch (memoryArea)
            {
                case MemoryArea.RAM:
                    return address < 0x100 ? MemoryAreaControlByte.ReadLowRam : MemoryAreaControlByte.ReadHighRam;
                case MemoryArea.EEProm:
                    return address < 0x100 ? MemoryAreaControlByte.ReadLowEeprom : MemoryAreaControlByte.ReadHighEeprom;
                case MemoryArea.Undefined:
                default:
                    throw new ArgumentOutOfRangeException(nameof(memoryArea), memoryArea, null);
            }
        }

        /// <summary>
        /// This mirrors GetReadControlByte with write control bytes. The low/high choice must match
        /// GetAddressByte, which drops the upper bits.
        /// </summary>
        private MemoryAreaControlByte GetWriteControlByte(IDataItem item)
        {
            var memoryArea = item.GetValue<MemoryAreaMetaData, MemoryArea>();
            var address = item.GetValue<AddressMetaData, int>();
            switch (memoryArea)
            {
                case MemoryArea.RAM:
                    return address < 0x100 ? MemoryAreaControlByte.WriteLowRam : MemoryAreaControlByte.WriteHighRam;
                case MemoryArea.EEProm:
                    return address < 0x100 ? MemoryAreaControlByte.WriteLowEeprom : MemoryAreaControlByte.WriteHighEeprom;
                case MemoryArea.Undefined:
                default:
                    throw new ArgumentOutOfRangeException(nameof(memoryArea), memoryArea, null);
            }
        }

        /// <summary>
        /// For addresses up to 0xFF the byte is the address itself; above that it is the lower
        /// byte, e.g. 0x1A8 gives 0xA8.
        /// </summary>
        private static byte GetAddressByte(IDataItem item)
        {
            int v = item.GetValue<AddressMetaData, int>();
            return v <= 0xff ? (byte)(v) : (byte)(v & 0xff);
        }

        /// <summary>
        /// Any non-null list counts as combined, including an empty one, which then reads as an
        /// empty array.
        /// </summary>
        private static bool IsCombinedVariable(IDataItem item)
        {
            return item.GetValue<ItemsToCombineMetaData, List<IDataItem>>() != null;
        }
    }
}
