/*
 * Immutable metadata that stores a Slim item's memory area, which the accessor reads to choose RAM
 * or EEPROM control bytes.
 */
using Ralrarex.Common.Flex.DeviceDescription.Slim;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Common.Flex.Devices.Slim
{
    public class MemoryAreaMetaData : IMetaData<MemoryArea>
    {
        public MemoryAreaMetaData(MemoryArea memoryArea)
        {
            Value = memoryArea;
        }

        public MemoryArea Value { get; }
    }
}
