using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Devices.FlexCom.Instructions;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Flex.Devices.FlexCom
{
    /// <summary>
    /// This accessor decorator interprets the serial number based on the firmware version of the LBF 
    /// sensor. This is necessary as a firmware update changed the serialnumber's address space and address. 
    /// </summary>
    public class LBFxSerialNumberAccessorDecorator : IFlexAccessor
    {
        private readonly IFlexAccessor _accessor;
        /// <summary>
        /// Cached after the first serial-number lookup; later calls reuse _serialNumberDataItem and
        /// never read these again.
        /// </summary>
        private byte _address;
        private int _addressSpace;
        private IDataItem? _serialNumberDataItem;

        public LBFxSerialNumberAccessorDecorator(IFlexAccessor accessor)
        {
            _accessor = accessor;
        }

        public void WriteVariable(IDataItem item, byte[] data)
        {
            IDataItem dataItem = GetDataItem(item);
            _accessor.WriteVariable(dataItem, data);
        }

        public byte[] ReadVariable(IDataItem item)
        {
            item = GetDataItem(item);
            return _accessor.ReadVariable(item);
        }

        /// <summary>
        /// Based on the firmware version we can decide, where to write in the PD in.
        /// Required for reading the serialnumber from the sensor. The firmware version needs to be greater 
        /// or equal to 20011.
        /// </summary>
        private (byte address, int addressSpace) GetAddressBasedOnFirmwareVersion(byte[] firmwareVersion)
        {
            // The version is casted to uint16 as its defined as 0000.0000.0000.0000
            // where the 0xXX is the actual major and minor version in little endian (refer to fw-11-01-04-00)
            if (BitConverter.ToUInt16(firmwareVersion) >= 20011)
            {
                // Firmware at or above 20011 holds the serial number at address 190 in address
                // space 4.
                return (190, 4);
            }
            else
            {
                // Older firmware holds it at address 130 in address space 1.
                return (130, 1);
            }
        }

        private IDataItem GetDataItem(IDataItem item)
        {
            if (item.Id.Equals("SerialNumber"))
            {
                // The firmware version is read only once per decorator; later serial-number
                // requests reuse the cached item without asking the device.
                if (_serialNumberDataItem != null)
                {
                    return _serialNumberDataItem;
                }

                byte[] readFirmwareVersion = ReadFirmwareVersion();

                if (readFirmwareVersion == null)
                {
                    // The serial number's address cannot be chosen without the firmware version,
                    // so a null read stops here instead of guessing.
                    throw new InvalidOperationException("Failed to read firmware version.");
                }

                (byte address, int addressSpace) = GetAddressBasedOnFirmwareVersion(readFirmwareVersion);
                _address = address;
                _addressSpace = addressSpace;
                return _serialNumberDataItem = CreateSerialNumberDataItem(_address, _addressSpace);
            }
            else
            {
                // Items with any other Id go through unchanged; only "SerialNumber" is redirected.
                return item;
            }
        }

        private IDataItem CreateFirmwareDataItem()
        {
            List<IMetaData> metaData = new List<IMetaData>
            {
                new IdMetaData("FirmwareVersion"),
                new FlexInstructionMetaData<ReadInstructions>(ReadInstructions.DC),
                new BitLengthMetaData(16),
                new AddressMetaData(0x02),
                new AddressSpaceMetaData(0x0F),
            };
            // A 16-bit read at address 0x02 in address space 0x0F; BitConverter.ToUInt16 reads its
            // first two bytes.
            return new GenericDataItem(metaData);
        }

        /// <summary>
        /// According to the Device Communication Protocol Manual COM-F
        /// the address values are: 
        /// 0xFF82.01 OD Ident / Serial No. ⁵) r; 152 bit r; 152 bit 6 Device identification / serial No.
        /// SerialNumber: Bit-length 152 Type ASCII / UTF-8 address: 256 + 130 (0x82), addressSpace: 1
        /// SerialNumber2: Bit-length 152 Type ASCII / UTF-8 address: 256 + 190 (0xBE), addressSpace: 4
        /// </summary>
        private IDataItem CreateSerialNumberDataItem(byte address, int addressSpace)
        {
            List<IMetaData> metaData = new List<IMetaData>
            {
                new IdMetaData("SerialNumber"),
                new FlexInstructionMetaData<ReadInstructions>(ReadInstructions.DC),
                new BitLengthMetaData(152),
                new DataTypeMetaData(DataType.String),
                new AddressMetaData(address),
                new AddressSpaceMetaData(addressSpace),
                new AccessMetaData(Access.ReadOnly),
                new VariableVisibilityMetaData(VariableVisibility.Customer),
                new DescriptionMetaData("Identification / Serial No."),
            };
            // 152 bits equals 19 bytes of ASCII, the same at either address.
            return new GenericDataItem(metaData);
        }

        private byte[] ReadFirmwareVersion()
        {
            IDataItem firmwareVersionDataItem = CreateFirmwareDataItem();
            return _accessor.ReadVariable(firmwareVersionDataItem);
        }
    }
}
