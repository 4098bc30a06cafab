/*
 * Holds an access mode and a ConfigBus read instruction, both fixed at construction;
 * ConfigBusVariable copies only the read instruction out of it.
 */
using Ralrarex.Common.Flex.Devices.ConfigBus.Instructions;
using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Common.Flex.DeviceDescription.ConfigBus
{
    public class ConfigBusAccessInformation
    {
        public ConfigBusAccessInformation(Access access, ReadInstructions readInstruction)
        {
            Access = access;
            ReadInstruction = readInstruction;
        }

        public Access Access { get; }
        public ReadInstructions ReadInstruction { get; }
    }
}
